using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security;
using CALRIBEX.LANVARO.Security.AuditLog;
using CALRIBEX.LANVARO.Security.Claim.Builtin;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Workflow.Builtin;
using Example;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void TheCoreModuleRegistersTheSecurityPieces()
        {
            var application = Application.Start(TestApplication.CreateExampleRoot());
            var security = application.Mapping.Security;
            Assert.Equal(new[] { typeof(UserKeyIssuer), typeof(ApiKeyIssuer) }, new[] { security.KeyIssuers["user"], security.KeyIssuers["apikey"] });
            Assert.Contains(security.GetClaims(typeof(User)), i => i is FullAccessUser);
            Assert.DoesNotContain(security.GetAccessPolicies(), i => i.Name == "fullaccess");
            Assert.True(security.GetAccessProfile(new User { Profiles = new List<string> { "fullaccess" } }.GetSecurityProfile()).IsAllowedFeature("anything"));
            Assert.True(MappingStore.IsTypeLoaded<ApiKey>() && MappingStore.IsTypeLoaded<EntityEvent>());
            Assert.Contains(application.Mapping.Application.Processes, i => i.PackageType == typeof(EventSignaller));
            Assert.Contains(application.Mapping.Application.Processes, i => i.PackageType == typeof(MediaStoreCleanup));
        }

        [Fact]
        public void ImplementSetsUpTheStoreWithTheFirstUser()
        {
            var application = Application.Start(TestApplication.CreateExampleRoot());
            var connectionString = Guid.NewGuid().ToString();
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
                var user = User.Create("editor", "editor@example.com", "editors");
                Assert.Same(user, User.GetByUsernameAndPassword("editor", "Welkom!@#"));
                var mail = smtp.Messages.Single();
                Assert.Contains("To: editor@example.com", mail);
                Assert.Contains("Your account for the example, editor", mail);
                Assert.Contains("Password: Welkom!@#", mail);
            }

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
            var token = KeyIssuerStore.GenerateToken("user", user.GetSecurityProfile());
            Assert.StartsWith("user ", token.AccessToken);
            Assert.Equal(3600, token.Expires);
            var profile = KeyIssuerStore.GetSigninInformation(new AuthenticationToken(token.AccessToken));
            Assert.Equal(user.ID, profile.ID);
            Assert.Equal("pilot", profile.Name);
            Assert.Equal(user.ID, KeyIssuerStore.GetSigninInformation(new AuthenticationToken(token.RefreshToken)).ID);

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
            Assert.Equal(new[] { "Length", "Digit" }, User.GetPasswordIssues("short").Select(i => i.Name));
            Assert.False(User.IsStrongPassword("longenough"));
            user.ChangePassword("Stronger42");
            Assert.Same(user, User.GetByUsernameAndPassword("pilot", "Stronger42"));

            using (var smtp = new SmtpServer())
            {
                smtp.Use(application);
                user.Reset();
                Assert.Contains("New password: Welkom!@#", smtp.Messages.Single());
            }
            Assert.Same(user, User.GetByUsernameAndPassword("pilot", "Welkom!@#"));
        }

        [Fact]
        public void ApiKeysSignInWithTheirProfilesUntilRegenerated()
        {
            TestApplication.StartExample();
            var key = new ApiKey { Name = "robot", Profiles = new List<string> { "robots" }, Settings = new ApiKeySettings { Enabled = true } };
            key.Save();
            EntityStore.Flush();
            Assert.False(string.IsNullOrEmpty(key.Key));
            var profile = KeyIssuerStore.GetSigninInformation(new AuthenticationToken("apikey " + key.Key));
            Assert.Equal(new[] { "robots" }, profile.GetProfiles());

            var old = key.Key;
            key.Regenerate();
            key.Save();
            EntityStore.Flush();
            Assert.NotEqual(old, key.Key);
            Assert.Equal(key.ID, KeyIssuerStore.GetSigninInformation(new AuthenticationToken("apikey", key.Key)).ID);
            Assert.Throws<InvalidTokenException>(() => KeyIssuerStore.GetSigninInformation(new AuthenticationToken("apikey", old)));
        }

        [Fact]
        public void TheAuditTrailRecordsChanges()
        {
            TestApplication.StartExample();
            var project = new Project { Name = "Apollo" };
            project.Save();
            EntityStore.Flush();
            project.Name = "Artemis";
            project.Save();
            EntityStore.Flush();

            var entry = (MutationAuditLogEntry)AuditLogEntry.Get(project).Single();
            Assert.Equal("UPDATE", entry.Details.Type.Name);
            Assert.Equal(AccountType.System, entry.Account.AccountType);
            var mutation = entry.Mutations.Single();
            Assert.Equal(new[] { "Name", "Apollo", "Artemis" }, new[] { mutation.Path, mutation.OldValue, mutation.NewValue });
            Assert.Equal(Model.EntityStatus.StatusSeverity.Low, entry.GetStatus().Severity);
            project.Delete();
            EntityStore.Flush();
            Assert.Empty(EntityStore.Query<AuditLogEntry>());
        }
    }
}
