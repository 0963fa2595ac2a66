/*
 * Runs scheduled processes, built-in maintenance, image download and cleanup, reports and
 * statistics, and the IP lookup, each against a started example application. The package classes
 * record every run in one shared static list, which the tests clear before each run they check.
 * ProcessModule schedules the packages so all are due at the first run. Between starts, the
 * last-run state kept in processmanager.config is edited to make one package due again. Outside
 * addresses are replaced by LocalHttpServer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.API.Rest;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Net;
using CALRIBEX.LANVARO.Security;
using CALRIBEX.LANVARO.Security.AuditLog;
using CALRIBEX.LANVARO.Statistics;
using CALRIBEX.LANVARO.Workflow;
using CALRIBEX.LANVARO.Workflow.Builtin;
using Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class CountingPackage : IPackage
    {
        /// <summary>
        /// Shared by every subclass and across tests, so a test must clear it before a run it
        /// compares.
        /// </summary>
        public static List<string> Runs = new List<string>();

        public Task Apply()
        {
            Runs.Add(GetType().Name);
            return Task.CompletedTask;
        }
    }

    public class DailyPackage : CountingPackage { }

    public class MonthlyPackage : CountingPackage { }

    /// <summary>
    /// Re-implements IPackage.Apply explicitly, so the interface call lands here. It saves a
    /// project and then throws, and the first test expects that project not to be stored.
    /// </summary>
    public class FailingPackage : CountingPackage, IPackage
    {
        Task IPackage.Apply()
        {
            Runs.Add("FailingPackage");
            new Project { Name = "Lost" }.Save();
            throw new InvalidOperationException("failed");
        }
    }

    /// <summary>
    /// A module of the tests': processes of each kind, slotted at midnight local time today.
    /// </summary>
    public class ProcessModule : Module.Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            mapping.Application.RegisterIntervalProcess<CountingPackage>(3600);
            // The daily slot is at 0:00 and the monthly slot is on today's day at 0:00, by local
            // date. The test expects both to be due at the first run.
            mapping.Application.RegisterDailyProcess<DailyPackage>(0, 0);
            mapping.Application.RegisterMonthlyProcess<MonthlyPackage>(Application.Current.LocalDateTime.Day, 0, 0);
            mapping.Application.RegisterIntervalProcess<FailingPackage>(3600);
        }
    }

    public class ProjectsPerDay : CollectionReportGenerator<Project>
    {
        protected override void Generate(IEnumerable<Project> query, Report report, DateTime start, DateTime end, string channel)
        {
            var created = report.AddDataSet("Created").SetColor("#336699");
            // Adds one label and one count per calendar day from start to end, both ends included.
            // A range from yesterday to today gives two points.
            for (var day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                report.AddLabel(day.ToString("yyyy-MM-dd"));
                // Compares CreatedDate.Date with each day, so projects created in the test land on
                // today's point.
                created.AddValue(query.Count(i => i.CreatedDate.Date == day));
            }
            report.TotalAmount = created.TotalAmount;
        }
    }

    public class ProjectCount : StatisticsProvider
    {
        public override IEnumerable<StatisticsContent> GetContent()
        {
            var content = new StatisticsContent { Type = "kpi" };
            content.Context.Label = "Projects";
            content.Context.Value = EntityStore.Query<Project>().Count();
            return new[] { content };
        }
    }

    public class StatisticsApi : RestApi<object, object>
    {
        protected override object GetDefault(IAPIContext context)
        {
            // Joins the content of every default provider into one list, so the endpoint returns
            // the ProjectCount entry that StatisticsModule registers.
            return Application.Current.Mapping.Statistics.GetDefaultStatisticsProvider().SelectMany(i => i.GetContent()).ToList();
        }
    }

    public class StatisticsModule : Module.Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            mapping.Statistics.RegisterReportGenerator<ProjectsPerDay>();
            mapping.Statistics.RegisterDefaultStatisticsProvider<ProjectCount>("fullaccess");
            mapping.API.RegisterApiByPath<StatisticsApi>("api/statistics", false);
        }
    }

    public class ProcessTests
    {
        [Fact]
        public async Task ProcessesRunAtTheirSlotAndRememberTheirLastRun()
        {
            var application = TestApplication.StartExample("ProcessModule");
            CountingPackage.Runs.Clear();
            await application.ProcessManager.RunDueProcesses();
            // All four packages are due and run in the order they were registered.
            // FailingPackage's throw does not stop the run, and the project it saved is expected
            // to be gone.
            Assert.Equal(new[] { "CountingPackage", "DailyPackage", "MonthlyPackage", "FailingPackage" }, CountingPackage.Runs);
            Assert.Empty(EntityStore.Query<Project>());

            CountingPackage.Runs.Clear();
            // A second run right away finds nothing due, because each package's last run was just
            // recorded.
            await application.ProcessManager.RunDueProcesses();
            Assert.Empty(CountingPackage.Runs);

            var root = application.ApplicationRootDirectory;
            var file = System.IO.Path.Combine(root, "Config", "processmanager.config");
            Assert.Contains("DailyPackage", File.ReadAllText(file));
            // A restart reads the recorded last runs from the config file, so still nothing is
            // due.
            var restarted = Application.Start(root);
            await restarted.ProcessManager.RunDueProcesses();
            Assert.Empty(CountingPackage.Runs);

            var yesterday = XmlConvertDate(DateTime.UtcNow.AddDays(-1));
            var text = File.ReadAllText(file);
            var daily = text.IndexOf("DailyPackage");
            // Finds the lastrundate attribute that comes before the DailyPackage entry. The quoted
            // prefix lastrundate=" is 13 characters long, so start lands on the first character of
            // the value.
            var start = text.LastIndexOf("lastrundate=\"", daily) + 13;
            // Replaces only that value, up to its closing quote, with yesterday. After the
            // restart, just the daily package is due again.
            File.WriteAllText(file, text.Substring(0, start) + yesterday + text.Substring(text.IndexOf('"', start)));
            await Application.Start(root).ProcessManager.RunDueProcesses();
            Assert.Equal(new[] { "DailyPackage" }, CountingPackage.Runs);
        }

        private static string XmlConvertDate(DateTime date)
        {
            // RoundtripKind keeps the UTC kind of DateTime.UtcNow and writes it with its Z suffix.
            return System.Xml.XmlConvert.ToString(date, System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
        }

        [Fact]
        public async Task TheBuiltInProcessesWorkOnTheStore()
        {
            var application = TestApplication.StartExample();
            // With auto-delete set to 30, the entry below is backdated 40 days after its first
            // save. The built-in processes are expected to remove it.
            application.ResolveModule<Module.AuditTrailModule>().SetAutoDelete(30);
            var apollo = new Project { Name = "Apollo" };
            apollo.Save();
            EntityStore.Flush();
            var old = new GeneralAuditLogEntry { Title = "old", Details = new AuditLogDetails { Entity = apollo, Type = AuditLogType.Get("NOTE") } };
            old.SaveEager();
            old.Details.LogDate = DateTime.UtcNow.AddDays(-40);
            old.SaveEager();
            // An expiry of zero minutes makes the code generated next already expired, so the
            // cleanup run should drop it.
            application.Configuration.Security.OTPExpiryInMinutes = 0;
            OTPStore.Generate("phone", apollo.ID);
            // Reads the private static code list by reflection, so the test can see the code
            // before and after the run.
            var codes = (List<OTPCode>)typeof(OTPStore).GetField("_otpCodes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Contains(codes, i => i.UserID == apollo.ID);

            await application.ProcessManager.RunDueProcesses();
            Assert.Empty(EntityStore.Query<GeneralAuditLogEntry>());
            Assert.DoesNotContain(codes, i => i.UserID == apollo.ID);
        }

        [Fact]
        public void ImagesFromAnAddressAndTheirCleanup()
        {
            byte[] png;
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            using (var api = new ApiServer())
            using (var server = new LocalHttpServer(png, "image/png"))
            {
                var created = api.Json(api.Send(HttpMethod.Post, "/api/projects/Example.Project", api.SignIn(), "{\"Name\":\"Mercury\",\"Logo\":\"" + server.Address + "logo.png\"}"));
                var logo = EntityStore.Load<Project>((Guid)created["ID"]).Logo;
                Assert.Equal("logo.png", logo.Filename);
                Assert.Equal(png, File.ReadAllBytes(logo.GetFileLocation()));
                // Converting an address to EntityImage gives a second image that no project refers
                // to.
                var other = (EntityImage)ValueConverter.FromValue(typeof(EntityImage), server.Address + "other.png");

                // Cleanup is expected to keep the project's logo and remove the unreferenced
                // image, both its file and its stored record.
                new MediaStoreCleanup().Apply();
                Assert.True(logo.Exists());
                Assert.False(other.Exists());
                Assert.Equal(new[] { logo.ID }, PocoStore.Query<EntityImage>().Select(i => i.ID));
            }
        }

        [Fact]
        public void ReportsAndStatisticsThroughTheMapping()
        {
            using (var server = new ApiServer("StatisticsModule"))
            {
                new Project { Name = "Apollo" }.Save();
                new Project { Name = "Gemini" }.Save();
                EntityStore.Flush();
                // The generator is looked up by its full type name in lower case.
                var report = Application.Current.Mapping.Statistics.GetReport("calribex.lanvaro.tests.projectsperday")
                    .Generate(typeof(Project).GetMapping().GetPointer(), DateTime.UtcNow.Date.AddDays(-1), DateTime.UtcNow.Date, null);
                Assert.Equal(new[] { DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd"), DateTime.UtcNow.ToString("yyyy-MM-dd") }, report.Labels);
                // Both projects were created today, so yesterday counts 0 and today counts 2, and
                // the total label reads 2.
                Assert.Equal(new[] { 0.0, 2.0 }, report.DataSets.Single().Data.Select(i => i.Value));
                Assert.Equal("2", report.TotalAmountLabel);

                var content = server.Json(server.Send(HttpMethod.Get, "/api/statistics", server.SignIn())).Single();
                Assert.Equal("kpi", (string)content["Type"]);
                Assert.Equal(2, (int)content["Context"]["Value"]);
            }
        }

        [Fact]
        public void IPDataGivesRadians()
        {
            using (var server = new LocalHttpServer(Encoding.UTF8.GetBytes("{\"latitude\":90,\"longitude\":180,\"organisation\":\"Local\"}"), "application/json"))
            {
                // The environment points the IP lookup at the local server, which answers in
                // degrees.
                TestApplication.Start("<environment ipDataUrl=\"" + server.Address + "\" />");
                var info = IPData.GetIPInfo("127.0.0.1");
                // 90 and 180 degrees are expected back as pi/2 and pi radians, compared to 10
                // decimal places.
                Assert.Equal(Math.PI / 2, info.latitude, 10);
                Assert.Equal(Math.PI, info.longitude, 10);
                Assert.Equal("Local", info.organisation);
            }
        }
    }
}
