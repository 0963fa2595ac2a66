/*
 * Checks the core services that Application.Start sets up on a test root made by TestApplication:
 * settings and variables, the generated key, encryption, tokens, password hashing, one-time
 * passwords, the holiday dates and logging. Most tests start the application themselves first,
 * because the services are read through static members such as Application.Current,
 * PasswordValidator.Current and OTPStore. Starting twice on the same root shows what lasts across
 * a restart.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CALRIBEX.LANVARO.Config;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class CoreTests
    {
        [Fact]
        public void StartGeneratesTheKeyOnceAndLoadsTheSettings()
        {
            // The root gets a configuration with a timezone offset of 2 plus the shared security
            // settings. variables.config has to be written into its Config folder before Start
            // reads it.
            var root = TestApplication.CreateRoot(TestApplication.Configuration("<environment timezoneOffset=\"2\" />", TestApplication.Security));
            File.WriteAllText(System.IO.Path.Combine(root, "Config", "variables.config"), "<variables><ConnectionString>start</ConnectionString></variables>");

            // The first start generates the private key and writes it, Base64-encoded, into
            // asf.config. The second start on the same root reads the key and IV back instead of
            // making new ones.
            var first = Application.Start(root);
            Assert.Same(first, Application.Current);
            Assert.Equal(2, first.Configuration.Environment.TimezoneOffset);
            Assert.Equal("start", first.Variables.ConnectionString);
            Assert.Equal(typeof(SHA1PasswordValidator), first.Configuration.Security.PasswordValidatorType);
            var key = first.Configuration.Security.PrivateKey;
            Assert.NotNull(key);
            Assert.Contains(Convert.ToBase64String(key), File.ReadAllText(System.IO.Path.Combine(root, "Config", "asf.config")));

            var second = Application.Start(root);
            Assert.Equal(key, second.Configuration.Security.PrivateKey);
            Assert.Equal(first.Configuration.Security.IV, second.Configuration.Security.IV);
            // The test expects two password requirements to come from the shared security
            // settings.
            Assert.Equal(2, second.Configuration.Security.PasswordRequirements.Count);
        }

        [Fact]
        public void ConfigurationLoadsSavesAndRefusesABrokenFile()
        {
            // With no configuration given, no variables file exists, yet Load still returns
            // settings with a MailServer.
            var root = TestApplication.CreateRoot(null);
            Application.Start(root);
            Assert.False(Configuration.Exists<LANVAROVariableConfiguration>());
            Assert.NotNull(Configuration.Load<LANVAROVariableConfiguration>().MailServer);

            // Every setting below is saved and then loaded back. The checks cover type names, a
            // byte array, a module list in its original order, a number and a flag.
            var configuration = new ApplicationConfiguration();
            configuration.EntityStore.Type = typeof(InMemoryStorage.InMemoryAdapter);
            configuration.Logging.LoggerType = typeof(ConsoleTraceListener);
            configuration.Security.PasswordGeneratorType = typeof(StaticPasswordGenerator);
            configuration.Security.PrivateKey = new byte[] { 1, 2, 3 };
            configuration.Module.Modules.Add(new NameTypeConfiguration { Name = "core", Type = typeof(Module.CoreModule) });
            configuration.Module.Modules.Add(new NameTypeConfiguration { Name = "audit", Type = typeof(Module.AuditTrailModule) });
            configuration.MediaStore.DefaultQuality = 80;
            configuration.API.AllowAllOrigins = true;
            configuration.Save();
            Assert.True(Configuration.Exists<ApplicationConfiguration>());

            var loaded = Configuration.Load<ApplicationConfiguration>();
            Assert.Equal(typeof(InMemoryStorage.InMemoryAdapter), loaded.EntityStore.Type);
            Assert.Equal(typeof(ConsoleTraceListener), loaded.Logging.LoggerType);
            Assert.Equal(typeof(StaticPasswordGenerator), loaded.Security.PasswordGeneratorType);
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.Security.PrivateKey);
            Assert.Equal(new[] { typeof(Module.CoreModule), typeof(Module.AuditTrailModule) }, loaded.Module.Modules.Select(i => i.Type));
            Assert.Equal(80, loaded.MediaStore.DefaultQuality);
            Assert.True(loaded.API.AllowAllOrigins);

            // Overwriting the file with cut-off XML makes Load throw
            // InvalidConfigurationFileException.
            File.WriteAllText(Configuration.GetConfigurationFileLocation<ApplicationConfiguration>().FullName, "<configuration><api>");
            Assert.Throws<InvalidConfigurationFileException>(() => Configuration.Load<ApplicationConfiguration>());
        }

        [Fact]
        public void EncryptedTextSurvivesARestart()
        {
            var root = TestApplication.CreateRoot(TestApplication.Configuration(TestApplication.Security));
            // The text is encrypted under one start and decrypted under a second start on the same
            // root. This works only because the key and IV are kept in the root's configuration.
            var encrypted = Application.Start(root).Encryptor.EncryptString("secret text");
            Assert.NotEqual("secret text", encrypted);
            Assert.Equal("secret text", Application.Start(root).Encryptor.DecryptString(encrypted));

            var random = new RandomGenerator();
            // Next(3, 7) is expected to give values from 3 to 6, so the upper bound is excluded.
            // An empty range such as Next(5, 5) throws; System.Random would return 5 there.
            Assert.All(Enumerable.Range(0, 100).Select(i => random.Next(3, 7)), i => Assert.InRange(i, 3, 6));
            Assert.Throws<ArgumentOutOfRangeException>(() => random.Next(5, 5));
        }

        [Fact]
        public void TokensRoundTripAndExpire()
        {
            TestApplication.Start(TestApplication.Security);
            var data = new TokenData { ID = Guid.NewGuid(), ValidityTimeStamp = "stamp" };
            // The token is made with a lifetime of TokenGenerator.HOUR and is read back with the
            // same ID and stamp.
            var token = TokenGenerator.Encrypt(data, TokenGenerator.HOUR);
            var read = TokenGenerator.Decrypt<TokenData>(token);
            Assert.Equal(data.ID, read.ID);
            Assert.Equal("stamp", read.ValidityTimeStamp);

            // Removing the ":" characters breaks the token's format, so Decrypt throws
            // InvalidTokenException.
            Assert.Throws<InvalidTokenException>(() => TokenGenerator.Decrypt<TokenData>(token.Replace(":", "")));
            // A lifetime of 1 has run out after the 1.2-second sleep. A lifetime of 0 does not
            // expire the token at once: it still decrypts.
            var expiring = TokenGenerator.Encrypt(data, 1);
            System.Threading.Thread.Sleep(1200);
            Assert.Throws<InvalidTokenException>(() => TokenGenerator.Decrypt<TokenData>(expiring));
            Assert.Equal(data.ID, TokenGenerator.Decrypt<TokenData>(TokenGenerator.Encrypt(data, 0)).ID);
        }

        [Fact]
        public void PasswordsAreHashedAndCheckedAsConfigured()
        {
            var application = TestApplication.Start(TestApplication.Security);
            // The configured validator is SHA1PasswordValidator. The check is case sensitive, so
            // "welkom123" fails.
            var password = PasswordValidator.Current.HashPassword("Welkom123");
            Assert.IsType<SHA1PasswordValidator>(PasswordValidator.Current);
            Assert.NotEqual("Welkom123", password.PasswordHash);
            Assert.True(PasswordValidator.Current.CheckPassword("Welkom123", password.PasswordHash, password.Salt));
            Assert.False(PasswordValidator.Current.CheckPassword("welkom123", password.PasswordHash, password.Salt));
            // A hash of one SHA1 round, stored with a salt of 8 bytes, still checks.
            Assert.True(PasswordValidator.Current.CheckPassword("Welkom123", "VlW1N/sdmAPGUgMdTyEQGk/Q/5f=", "AQIDBAUGBwg="));

            // The simple hash is salted now; one stored unsalted before a restart still checks.
            var simple = new SimplePasswordValidator();
            const string storedBeforeARestart = "568719801EFC2CFD162F157C5EFB3829";
            // Each hash gets a fresh salt, so hashing the same password twice gives different
            // hashes. A null salt makes the check work on the stored unsalted form.
            var salted = simple.HashPassword("Welkom123");
            Assert.NotEqual(salted.PasswordHash, simple.HashPassword("Welkom123").PasswordHash);
            Assert.True(simple.CheckPassword("Welkom123", salted.PasswordHash, salted.Salt));
            Assert.True(simple.CheckPassword("Welkom123", storedBeforeARestart, null));
            Assert.False(simple.CheckPassword("Other", storedBeforeARestart, null));

            // The generator type comes from the test's security settings. Its generator gives a
            // fixed password, which tests can then sign in with.
            var generator = (IPasswordGenerator)Activator.CreateInstance(application.Configuration.Security.PasswordGeneratorType);
            Assert.Equal("Welkom!@#", generator.GenerateNewPassword());
        }

        [Fact]
        public void OneTimePasswordsAreReplacedRemovedAndExpire()
        {
            TestApplication.Start(TestApplication.Security);
            var user = Guid.NewGuid();
            // A code is bound to a device name and a user, so the same code for "tablet" fails. A
            // second Generate replaces the first code: the first one stays valid only if both
            // happen to be equal.
            var first = OTPStore.Generate("phone", user);
            Assert.InRange(first, 100000, 999998);
            Assert.True(OTPStore.IsValid("phone", user, first));
            Assert.False(OTPStore.IsValid("tablet", user, first));
            var second = OTPStore.Generate("phone", user);
            Assert.True(OTPStore.IsValid("phone", user, second));
            Assert.Equal(first == second, OTPStore.IsValid("phone", user, first));
            OTPStore.Remove("phone", user);
            Assert.False(OTPStore.IsValid("phone", user, second));
            // Prettyfy splits the six digits into two groups of three with a space, as 482913
            // becomes "482 913".
            Assert.Equal("482 913", OTPStore.Prettyfy(482913));

            // Restarts with an expiry of 0 minutes by editing the shared settings text. This only
            // works while that text contains otpExpiryInMinutes="5" exactly; otherwise Replace
            // changes nothing and the last check fails.
            TestApplication.Start(TestApplication.Security.Replace("otpExpiryInMinutes=\"5\"", "otpExpiryInMinutes=\"0\""));
            var expired = OTPStore.Generate("phone", user);
            System.Threading.Thread.Sleep(20);
            Assert.False(OTPStore.IsValid("phone", user, expired));
        }

        [Fact]
        public void HolidaysOfAKnownYear()
        {
            // Easter, Good Friday, Ascension and Whit Monday; in 1981 the epact is 24, which moves Easter a week earlier.
            foreach (var days in new[]
            {
                new[] { new DateTime(1981, 4, 19), new DateTime(1981, 4, 17), new DateTime(1981, 5, 28), new DateTime(1981, 6, 8) },
                new[] { new DateTime(2026, 4, 5), new DateTime(2026, 4, 3), new DateTime(2026, 5, 14), new DateTime(2026, 5, 25) },
            })
            {
                int year = days[0].Year;
                // SpecialDay and SpecificDateTime have to give the same four dates for each year.
                Assert.Equal(days, new[] { SpecialDay.EasterSunday(year), SpecialDay.GoodFriday(year), SpecialDay.AscensionDay(year), SpecialDay.WhitMonday(year) });
                Assert.Equal(days, new[] { SpecificDateTime.EasterSunday(year), SpecificDateTime.GoodFriday(year), SpecificDateTime.AscensionDay(year), SpecificDateTime.WhitMonday(year) });
            }
            // GoodFridayEnd(2026) is the midnight after Good Friday, 3 April 2026. The holiday
            // dates are expected to be in UTC.
            Assert.Equal(new DateTime(2026, 4, 4), SpecificDateTime.GoodFridayEnd(2026));
            Assert.Equal(DateTimeKind.Utc, SpecificDateTime.FirstChristmasDay(2025).Kind);
        }

        [Fact]
        public void LoggingWritesToTheConfiguredListener()
        {
            var output = new StringWriter();
            var original = Console.Out;
            // Console.Out is redirected before Start because ConsoleTraceListener takes the writer
            // that Console.Out holds when it is created. The finally block restores the real
            // console even if Start or a trace call throws.
            Console.SetOut(output);
            try
            {
                TestApplication.Start("<logging loggerType=\"System.Diagnostics.ConsoleTraceListener, System.Diagnostics.TextWriterTraceListener\" />");
                Diagnostics.Logging.TraceWarning(typeof(CoreTests), "disk {0} is full", "C");
                Diagnostics.Logging.TraceCritical(typeof(CoreTests), new InvalidOperationException("broken"));
            }
            finally
            {
                Console.SetOut(original);
            }
            // A line has the form "source Level: id : message". Here the source is the full type
            // name and the id is 0, and an exception is written through its ToString, which begins
            // with its type name.
            Assert.Contains("CALRIBEX.LANVARO.Tests.CoreTests Warning: 0 : disk C is full", output.ToString());
            Assert.Contains("Critical: 0 : System.InvalidOperationException: broken", output.ToString());
        }
    }
}
