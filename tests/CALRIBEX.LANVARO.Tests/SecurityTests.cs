/*
 * Covers users, sign-in, tokens, API keys, access profiles written in code, the audit trail,
 * timelines and mail templates, each on a freshly started example application. Mail is caught by
 * an SmtpServer tied to the application through Use. API calls go through an ApiServer whose
 * SignIn gives a token for the requests. Tokens and keys are checked both through KeyIssuerStore
 * and over HTTP, and saved changes are flushed before the checks that depend on them. The classes
 * at the end are the test modules and the coded profile that ApiServer loads by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Net.Mail;
using CALRIBEX.LANVARO.Security;
using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.AuditLog;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Template;
using Example;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void ImplementSetsUpTheStoreWithTheFirstUser()
        {
            var application = Application.Start(TestApplication.CreateExampleRoot());
            // A random Guid serves as a connection string that is easy to find in variables.config
            // afterwards.
            var connectionString = Guid.NewGuid().ToString();
            // Implement is expected to write the connection string to variables.config and to
            // create the named user with the fullaccess profile.
            EntityStoreAdministrator.Implement(connectionString, true, "admin", "admin@example.com");
            Assert.Contains(connectionString, File.ReadAllText(System.IO.Path.Combine(application.ApplicationRootDirectory, "Config", "variables.config")));
            Assert.Equal(new[] { "fullaccess" }, User.GetByUsername("admin").GetProfiles());
        }

        [Fact]
        public void CreatingAUserMailsItsPassword()
        {
            var application = TestApplication.StartExample();
            using (var smtp = new SmtpServer())
            {
                smtp.Use(application);
                // Created without a password, the user gets the default one. It signs in and is
                // mailed along with the account text.
                var user = User.Create("editor", "editor@example.com", "editors");
                Assert.Same(user, User.GetByUsernameAndPassword("editor", "Welkom!@#"));
                var mail = smtp.Messages.Single();
                Assert.Contains("To: editor@example.com", mail);
                Assert.Contains("Your account for the example, editor", mail);
                Assert.Contains("Password: Welkom!@#", mail);

                // A chosen password is kept and mailed, not replaced by a generated one.
                var chosen = User.Create("writer", "Chosen123", "writer@example.com", "editors", true);
                Assert.Same(chosen, User.GetByUsernameAndPassword("writer", "Chosen123"));
                Assert.False(chosen.IsExpired());
                Assert.Contains("Password: Chosen123", smtp.Messages.Last());
            }

            // An empty name, a name already taken, and Default are each refused with a single
            // issue on UserName.
            foreach (var name in new[] { "", "editor", "Default" })
            {
                var refused = Assert.Throws<ValidationErrorsException>(() => User.Create(name, "Secret123", "other@example.com", "editors"));
                Assert.Equal("UserName", refused.Result.Issues.Single().Path);
            }
        }

        [Fact]
        public void SignInCountsFailuresAndLocksOnTheFifth()
        {
            TestApplication.StartExample();
            var user = User.Create("pilot", "Secret123", "pilot@example.com", "pilots");
            Assert.Same(user, User.GetByUsernameAndPassword("pilot", "Secret123"));
            Assert.Null(User.GetByUsernameAndPassword("nobody", "Secret123"));
            // Four wrong passwords still allow login. The fifth sets IsLockedOut and refuses
            // further sign-ins.
            for (int i = 0; i < 4; i++)
            {
                Assert.Null(User.GetByUsernameAndPassword("pilot", "wrong"));
            }
            Assert.True(user.IsAllowedLogin());
            Assert.Null(User.GetByUsernameAndPassword("pilot", "wrong"));
            Assert.False(user.IsAllowedLogin());
            Assert.True(user.IsLockedOut);
        }

        [Fact]
        public void TokensSignInUntilThePasswordChanges()
        {
            TestApplication.StartExample();
            var user = User.Create("pilot", "Secret123", "pilot@example.com", "pilots");
            EntityStore.Flush();
            // The access token carries the issuer name as a prefix and an expiry of 3600. The
            // refresh token is not accepted for sign-in.
            var token = KeyIssuerStore.GenerateToken("user", user.GetSecurityProfile());
            Assert.StartsWith("user ", token.AccessToken);
            Assert.Equal(3600, token.Expires);
            var profile = KeyIssuerStore.GetSigninInformation(new AuthenticationToken(token.AccessToken));
            Assert.Equal(user.ID, profile.ID);
            Assert.Equal("pilot", profile.Name);
            Assert.Throws<InvalidTokenException>(() => KeyIssuerStore.GetSigninInformation(new AuthenticationToken(token.RefreshToken)));

            // The pause of over a second puts the password change in a later second than the
            // token's issue. After the change, the token is expected to be refused.
            System.Threading.Thread.Sleep(1100);
            user.ChangePassword("Other1234");
            EntityStore.Flush();
            Assert.Throws<InvalidTokenException>(() => KeyIssuerStore.GetSigninInformation(new AuthenticationToken(token.AccessToken)));
        }

        [Fact]
        public void PasswordsChangeOnlyToStrongOnesAndResetsAreMailed()
        {
            var application = TestApplication.StartExample();
            var user = User.Create("pilot", "Secret123", "pilot@example.com", "pilots");
            var weak = Assert.Throws<PasswordNotStrongException>(() => user.ChangePassword("short"));
            // A five-letter lowercase password is expected to fail only the length and digit
            // rules, in that order. So longenough, with enough letters but no digit, cannot pass.
            Assert.Equal(new[] { "Length", "Digit" }, User.GetPasswordIssues("short").Select(i => i.Name));
            Assert.False(User.IsStrongPassword("longenough"));
            user.ChangePassword("Stronger42");
            Assert.Same(user, User.GetByUsernameAndPassword("pilot", "Stronger42"));

            using (var smtp = new SmtpServer())
            {
                smtp.Use(application);
                // Reset is expected to set the default password again and mail it.
                user.Reset();
                Assert.Contains("New password: Welkom!@#", smtp.Messages.Single());
            }
            Assert.Same(user, User.GetByUsernameAndPassword("pilot", "Welkom!@#"));
        }

        [Fact]
        public void ApiKeysReadWhileEnabledFromTheirAddressesUntilRegenerated()
        {
            using (var server = new ApiServer())
            {
                // The key starts enabled with the fullaccess profile. Saving and flushing gives it
                // the Key value used below.
                var key = new ApiKey { Name = "robot", Profiles = new List<string> { "fullaccess" }, Settings = new ApiKeySettings { Enabled = true } };
                key.Save();
                EntityStore.Flush();
                // A key signs in with the apikey prefix and carries its own profiles.
                Assert.Equal(new[] { "fullaccess" }, KeyIssuerStore.GetSigninInformation(new AuthenticationToken("apikey " + key.Key)).GetProfiles());
                Assert.Equal(HttpStatusCode.OK, server.Send(HttpMethod.Get, "/api/projects/Example.Project", "apikey " + key.Key).StatusCode);

                var old = key.Key;
                // After regeneration the old key is refused, and while the key is disabled the new
                // one is refused too.
                key.Regenerate();
                key.Settings.Enabled = false;
                key.Save();
                EntityStore.Flush();
                Assert.NotEqual(old, key.Key);
                Assert.Equal(HttpStatusCode.Unauthorized, server.Send(HttpMethod.Get, "/api/projects/Example.Project", "apikey " + old).StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, server.Send(HttpMethod.Get, "/api/projects/Example.Project", "apikey " + key.Key).StatusCode);

                key.Settings.Enabled = true;
                key.AllowedAddresses = new List<string> { "10.1.2.3" };
                key.Save();
                EntityStore.Flush();
                Assert.Equal(HttpStatusCode.Unauthorized, server.Send(HttpMethod.Get, "/api/projects/Example.Project", "apikey " + key.Key).StatusCode);
                key.AllowedAddresses.Add("127.0.0.1");
                key.Save();
                EntityStore.Flush();
                Assert.Equal(HttpStatusCode.OK, server.Send(HttpMethod.Get, "/api/projects/Example.Project", "apikey " + key.Key).StatusCode);
            }
        }

        [Fact]
        public void CodedProfilesAllowTheirApisAndFilterTheirEntities()
        {
            using (var server = new ApiServer("ReadersModule"))
            {
                new Project { Name = "Apollo", Tags = new List<string> { "moon" } }.Save();
                new Project { Name = "Artemis" }.Save();
                new Project { Name = "Gemini" }.Save();
                User.Create("reader", "Secret123", "reader@example.com", "readers");
                EntityStore.Flush();
                // Signs in through the RPC call to get a token for the reader, who belongs to the
                // readers profile.
                var token = (string)server.Call("SignIn", "reader", "Secret123")["Result"]["AccessToken"];

                // The profile's filter keeps names that start with A, so Gemini is hidden. The
                // moon sub selection narrows the list to Apollo. The tags API is not allowed for
                // this profile, so it answers Forbidden.
                Assert.Equal(new[] { "Apollo", "Artemis" }, server.Json(server.Send(HttpMethod.Get, "/api/projects/Example.Project?orderby=Name", token)).Select(i => (string)i["Name"]));
                Assert.Equal(new[] { "Apollo" }, server.Json(server.Send(HttpMethod.Get, "/api/projects/Example.Project?filter=moon", token)).Select(i => (string)i["Name"]));
                Assert.Equal(HttpStatusCode.Forbidden, server.Send(HttpMethod.Get, "/api/tags", token).StatusCode);
            }
        }

        [Fact]
        public void TheAuditTrailRecordsOneEntryAPatch()
        {
            using (var server = new ApiServer())
            {
                var project = new Project { Name = "Apollo" };
                project.Save();
                EntityStore.Flush();
                // One PATCH that changes one field should give one UPDATE entry holding one
                // mutation.
                server.Send(HttpMethod.Patch, "/api/projects/" + project.ID, server.SignIn(), "{\"Name\":\"Artemis\"}");

                var entry = (MutationAuditLogEntry)AuditLogEntry.Get(project).Single();
                Assert.Equal("UPDATE", entry.Details.Type.Name);
                var mutation = entry.Mutations.Single();
                Assert.Equal(new[] { "Name", "Apollo", "Artemis" }, new[] { mutation.Path, mutation.OldValue, mutation.NewValue });
                Assert.Equal(Model.EntityStatus.StatusSeverity.Low, entry.GetStatus().Severity);
                // Deleting the project is expected to remove its audit entries as well.
                EntityStore.Load<Project>(project.ID).Delete();
                EntityStore.Flush();
                Assert.Empty(EntityStore.Query<AuditLogEntry>());
            }
        }

        [Fact]
        public void TimelineEntriesWithTheirAuthor()
        {
            using (var server = new ApiServer("TimelineModule"))
            {
                var project = new TimelineProject { Name = "Apollo" };
                project.Save();
                project.AddToTimeline("Launched");
                EntityStore.Flush();
                // The JSON-RPC body calls TimelineApi.Comment with the project's ID and the
                // comment text.
                server.Send(HttpMethod.Post, "/api/timeline", server.SignIn(), "{\"jsonrpc\":\"2.0\",\"id\":\"1\",\"method\":\"Comment\",\"params\":[\"" + project.ID + "\",\"Well done\"]}");

                Assert.True(MappingStore.IsTypeLoaded<TimelineEntry>());
                // Sorting by IsUserGeneratedContent puts the system entry first: it has a title
                // and no author. The admin's comment follows, with its text and the admin as
                // author.
                var entries = PocoStore.Query<TimelineEntry>().Where(i => i.EntityID == project.ID).OrderBy(i => i.IsUserGeneratedContent).ToList();
                Assert.Equal(new[] { "Launched", null }, entries.Select(i => i.Title));
                Assert.Equal(new[] { null, "Well done" }, entries.Select(i => i.Comment));
                Assert.Equal(new[] { null, "admin" }, entries.Select(i => i.User == null ? null : i.User.UserName));
            }
        }

        [Fact]
        public void TemplatesFillInTheInstanceAndReachTheMailServer()
        {
            var application = TestApplication.StartExample();
            var folder = System.IO.Path.Combine(application.ApplicationRootDirectory, "Templates", "Mail", "Project");
            Directory.CreateDirectory(folder);
            // The template is expected to fill Name and Parent.Name from the project and When from
            // the extra tag, and to leave Unknown empty. The subject is taken from the title and
            // the sender from the from element.
            File.WriteAllText(System.IO.Path.Combine(folder, "Launch.html"), "<html><head><title>{{Name}} launches {{When}}</title><from>mission@example.com</from></head><body><p>Part of {{Parent.Name}}{{Unknown}}.</p></body></html>");
            var project = new Project { Name = "Apollo", Parent = new Project { Name = "Saturn" } };
            using (var smtp = new SmtpServer())
            {
                smtp.Use(application);
                // The project is never saved, so the template reads its values straight from the
                // instance.
                MailService.SendTemplate(@"Mail\Project\Launch.html", "crew@example.com", project, new TemplateTag("When", "tomorrow"));
                var mail = smtp.Messages.Single();
                Assert.Contains("To: crew@example.com", mail);
                Assert.Contains("From: mission@example.com", mail);
                Assert.Contains("Subject: Apollo launches tomorrow", mail);
                Assert.Contains("<p>Part of Saturn.</p>", mail);
            }
        }
    }

    public class TimelineProject : Project, ITimelineContainer
    {
    }

    public class TimelineApi : RpcApi
    {
        public void Comment(Guid project, string text)
        {
            // Loads the project by ID and adds the text as a comment. The test expects the
            // signed-in user to become the comment's author.
            EntityStore.Load<TimelineProject>(project).AddCommentToTimeline(text);
        }
    }

    public class TimelineModule : Module.Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            mapping.API.RegisterApiByPath<TimelineApi>("api/timeline", false);
        }
    }

    /// <summary>
    /// A profile of the tests' written in code: it reads the projects whose name starts with A,
    /// with the moon projects as a sub selection, through the projects API alone.
    /// </summary>
    public class ReadersProfile : CodedAccessProfile
    {
        protected override void Configure()
        {
            AllowApi<ProjectApi>();
            // Read access to Project is limited to names that start with A. The moon sub selection
            // applies on top of that when a request filters by it.
            Set<Project>().AllowAllRead().RegisterFilter(i => i.Name.StartsWith("A"));
            RegisterSubSelection<Project>("moon", i => i.Tags.Contains("moon"));
        }
    }

    public class ReadersModule : Module.Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            // Registers the profile under the key readers, the profile name given to the user
            // created in the test.
            mapping.Security.RegisterAccessPolicy<ReadersProfile>("readers", "Readers");
        }
    }
}
