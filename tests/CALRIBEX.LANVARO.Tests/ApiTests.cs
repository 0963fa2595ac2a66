/*
 * Tests the example application's HTTP API end to end. Each test builds an ApiServer, which starts
 * the example, creates the admin user and then hosts the API on a loopback port. The tests then
 * call the REST and JSON-RPC endpoints through its HttpClient and check status codes, error codes,
 * headers and JSON bodies. Tests that need rights get a token from SignIn. SignIn needs Password,
 * which the constructor reads from the welcome mail, so it works only after construction has
 * finished.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Net;
using System.Net.Http;
using System.Text;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.API.Http;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.Principal;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// The example served on 127.0.0.1 through the framework's HTTP host, with the first user set
    /// up as the example's program does; the password comes from the welcome mail.
    /// </summary>
    public sealed class ApiServer : IDisposable
    {
        private readonly WebApplication _web;

        /// <summary>
        /// The module names are passed on to TestApplication.StartExample, as EntitiesOverRest does
        /// with "CrewedModule". The SMTP server lives only while the admin user is set up, so it
        /// catches just the welcome mail that is resent at the next steps.
        /// </summary>
        public ApiServer(params string[] modules)
        {
            var application = TestApplication.StartExample(modules);
            using (var smtp = new SmtpServer())
            {
                // This has to come before ResendWelcomeMessage, or the mail would not land in
                // smtp.Messages and the Single call below would throw.
                smtp.Use(application);
                EntityStoreAdministrator.Implement(application.Variables.ConnectionString, true, "admin", "admin@example.com");
                User.GetByUsername("admin").ResendWelcomeMessage();
                // The admin user is flushed to the store before any sign-in, as the tests do after
                // User.Create, so that later sign-ins can find it.
                EntityStore.Flush();
                // Single also checks that exactly one mail was caught. The lazy group stops at the
                // first "</p>", so "<p>Password: Ab1x</p>" gives "Ab1x".
                Password = System.Text.RegularExpressions.Regex.Match(smtp.Messages.Single(), "Password: (.*?)</p>").Groups[1].Value;
            }
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            _web = builder.Build();
            _web.UseApi();
            // The host is started with a blocking wait because a constructor cannot await. After
            // this call the server is listening, so requests can be sent at once.
            _web.StartAsync().GetAwaiter().GetResult();
            Client = new HttpClient { BaseAddress = new Uri(_web.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First()) };
        }

        public string Password { get; private set; }

        public HttpClient Client { get; private set; }

        public HttpResponseMessage Send(HttpMethod method, string path, string token = null, string body = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (token != null)
            {
                request.Headers.TryAddWithoutValidation("Authorization", token);
            }
            if (body != null)
            {
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            }
            return Client.SendAsync(request).GetAwaiter().GetResult();
        }

        public JToken Json(HttpResponseMessage response)
        {
            return JToken.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }

        /// <summary>
        /// Builds a JSON-RPC 2.0 call with the fixed id "7", which SignInAndJsonRpcErrors checks as
        /// "ID". The call is posted to /api/account without a token. With no parameters, "params"
        /// is an empty array.
        /// </summary>
        public JToken Call(string method, params object[] parameters)
        {
            var body = new JObject { ["jsonrpc"] = "2.0", ["id"] = "7", ["method"] = method, ["params"] = JArray.FromObject(parameters) };
            return Json(Send(HttpMethod.Post, "/api/account", null, body.ToString()));
        }

        public string SignIn()
        {
            // If sign-in fails, the answer has no "Result" member. The lookup then yields null and
            // indexing it throws, so a test fails here rather than at a later request.
            return (string)Call("SignIn", "admin", Password)["Result"]["AccessToken"];
        }

        public void Dispose()
        {
            // Stops the web host. Each test disposes its server through its using block.
            _web.StopAsync().GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// A module of the tests': the crewed projects over REST.
    /// </summary>
    public class CrewedModule : Module.Module
    {
        /// <summary>
        /// Adds a fixed filter to every query of this API. The string is parsed by
        /// System.Linq.Dynamic.Core, so only projects whose Description is "Crewed" are returned.
        /// </summary>
        public class CrewedApi : Example.ProjectApi
        {
            protected override IQueryable ApplyAdditionalFilters(IAPIContext context, ContentPointer pointer, IQueryable baseQuery)
            {
                return baseQuery.Where("Description == \"Crewed\"");
            }
        }

        public override void Apply(Mapping.ApplicationMappingConfiguration mapping)
        {
            // Mounted at api/crewed next to the example's api/projects. EntitiesOverRest reaches
            // it only because it starts the server with "CrewedModule".
            mapping.API.RegisterApiByPath<CrewedApi>("api/crewed", true);
        }
    }

    public class ApiTests
    {
        [Fact]
        public void RoutingErrorsAndCors()
        {
            // Walks through three failures: an unknown path gives 404 with path_not_found, a
            // request without a token gives 401 with not_authenticated, and a signed-in user
            // without rights gives 403 with not_authorized. Each error body carries a "Code"
            // member.
            using (var server = new ApiServer())
            {
                var missing = server.Send(HttpMethod.Get, "/nothing/here");
                Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
                Assert.Equal("path_not_found", (string)server.Json(missing)["Code"]);
                var anonymous = server.Send(HttpMethod.Get, "/api/projects/Example.Project");
                Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);
                Assert.Equal("not_authenticated", (string)server.Json(anonymous)["Code"]);

                // A user in the "guests" group can sign in but is refused the project API. The
                // flush is needed before the SignIn call can find the user.
                User.Create("guest", "Secret123", "guest@example.com", "guests");
                EntityStore.Flush();
                var guest = (string)server.Call("SignIn", "guest", "Secret123")["Result"]["AccessToken"];
                var refused = server.Send(HttpMethod.Get, "/api/projects/Example.Project", guest);
                Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
                Assert.Equal("not_authorized", (string)server.Json(refused)["Code"]);

                var request = new HttpRequestMessage(HttpMethod.Get, "/api/tags");
                request.Headers.Add("Origin", "http://127.0.0.1:5081");
                request.Headers.TryAddWithoutValidation("Authorization", server.SignIn());
                var allowed = server.Client.SendAsync(request).GetAwaiter().GetResult();
                Assert.Equal("http://127.0.0.1:5081", allowed.Headers.GetValues("Access-Control-Allow-Origin").Single());
                request = new HttpRequestMessage(HttpMethod.Get, "/nothing");
                request.Headers.Add("Origin", "http://other.example");
                Assert.False(server.Client.SendAsync(request).GetAwaiter().GetResult().Headers.Contains("Access-Control-Allow-Origin"));
            }
        }

        [Fact]
        public void SignInAndJsonRpcErrors()
        {
            using (var server = new ApiServer())
            {
                // The method name is sent in lower case here and still resolves. Both tokens are
                // expected to start with "user ", the form that Send puts into the Authorization
                // header.
                var tokens = server.Call("signin", "admin", server.Password);
                Assert.Equal("7", (string)tokens["ID"]);
                Assert.StartsWith("user ", (string)tokens["Result"]["AccessToken"]);
                Assert.StartsWith("user ", (string)tokens["Result"]["RefreshToken"]);

                Assert.Equal(-32900, (int)server.Call("SignIn", "admin", "wrong")["Error"]["Code"]);
                Assert.Equal(-32601, (int)server.Call("Launch")["Error"]["Code"]);
                Assert.Equal(-32602, (int)server.Call("SignIn", "admin")["Error"]["Code"]);
                Assert.Equal(-32602, (int)server.Json(server.Send(HttpMethod.Post, "/api/account", null, "{\"jsonrpc\":\"2.0\",\"id\":\"8\",\"method\":\"SignIn\"}"))["Error"]["Code"]);
                Assert.Equal(HttpStatusCode.MethodNotAllowed, server.Send(HttpMethod.Put, "/api/account").StatusCode);
            }
        }

        [Fact]
        public void EntitiesOverRest()
        {
            using (var server = new ApiServer("CrewedModule"))
            {
                var token = server.SignIn();
                // A POST to the type's path creates the entity and answers 201 with its ID. The
                // three projects added in the loop have Description "Crewed", while Apollo has
                // "Moon".
                var created = server.Send(HttpMethod.Post, "/api/projects/Example.Project", token, "{\"Name\":\"Apollo\",\"Description\":\"Moon\",\"Tags\":[\"moon\"]}");
                Assert.Equal(HttpStatusCode.Created, created.StatusCode);
                var id = (string)server.Json(created)["ID"];
                foreach (var name in new[] { "Gemini", "Mercury", "Artemis" })
                {
                    server.Send(HttpMethod.Post, "/api/projects/Example.Project", token, "{\"Name\":\"" + name + "\",\"Description\":\"Crewed\"}");
                }

                // An entity can be read both as /api/projects/{id} and as
                // /api/projects/Example.Project/{id}.
                Assert.Equal("Moon", (string)server.Json(server.Send(HttpMethod.Get, "/api/projects/" + id, token))["Description"]);
                // PATCH changes only Description, so Name and Tags stay: Apollo, Lunar, moon. PUT
                // replaces the whole entity, so Description becomes null and Tags empty, which
                // gives ["Apollo 11", null].
                server.Send(HttpMethod.Patch, "/api/projects/" + id, token, "{\"Description\":\"Lunar\"}");
                Assert.Equal(new[] { "Apollo", "Lunar", "moon" }, Values(server.Send(HttpMethod.Get, "/api/projects/Example.Project/" + id, token), server));
                server.Send(HttpMethod.Put, "/api/projects/" + id, token, "{\"Name\":\"Apollo 11\"}");
                Assert.Equal(new[] { "Apollo 11", null }, Values(server.Send(HttpMethod.Get, "/api/projects/" + id, token), server));

                // The filter keeps three projects, ordered Artemis, Gemini, Mercury. skip=1&take=1
                // leaves only Gemini, so the answer is 206 with Content-Range "entities 1-1/3":
                // first index 1, last index 1, total 3.
                var page = server.Send(HttpMethod.Get, "/api/projects/Example.Project?where=Description%20%3D%3D%20%22Crewed%22&orderby=Name&skip=1&take=1", token);
                Assert.Equal(HttpStatusCode.PartialContent, page.StatusCode);
                Assert.Equal("entities 1-1/3", page.Content.Headers.GetValues("Content-Range").Single());
                Assert.Equal("Gemini", (string)server.Json(page).Single()["Name"]);
                // The crewed API's own filter yields the same three projects. take=3 covers all of
                // them, so the answer is 200 and not 206.
                Assert.Equal(HttpStatusCode.OK, server.Send(HttpMethod.Get, "/api/crewed/Example.Project?take=3", token).StatusCode);

                // select=new(Name) leaves only a Name property. In descending name order Mercury
                // comes before Gemini, Artemis and Apollo 11, so it is first.
                var shaped = server.Json(server.Send(HttpMethod.Get, "/api/projects/Example.Project?select=new(Name)&orderby=Name%20descending", token));
                Assert.Equal(new[] { "Name" }, ((JObject)shaped.First()).Properties().Select(i => i.Name));
                Assert.Equal("Mercury", (string)shaped.First()["Name"]);
                // Grouping by Description puts the three crewed projects under the key "Crewed"
                // with Total 3. Apollo 11, whose Description is now null, forms a group of its
                // own, so the test picks the "Crewed" group by key.
                var grouped = server.Json(server.Send(HttpMethod.Get, "/api/projects/Example.Project?grouping=Description&select=new(Key,Count()%20as%20Total)", token));
                Assert.Equal(3, (int)grouped.Single(i => (string)i["Key"] == "Crewed")["Total"]);

                // Budget is not a member of the project, so the where clause cannot be parsed. The
                // answer is 400 with invalid_request.
                var invalid = server.Send(HttpMethod.Get, "/api/projects/Example.Project?where=Budget%20%3E%201", token);
                Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);
                Assert.Equal("invalid_request", (string)server.Json(invalid)["Code"]);

                Assert.Equal(HttpStatusCode.NoContent, server.Send(HttpMethod.Delete, "/api/projects/" + id, token).StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, server.Send(HttpMethod.Get, "/api/projects/" + id, token).StatusCode);
            }
        }

        [Fact]
        public void SubProjectsOverRest()
        {
            using (var server = new ApiServer())
            {
                var token = server.SignIn();
                // Creates Apollo, Gemini and Mercury and keeps their IDs in that order. The PATCH
                // below then makes Gemini a child of Apollo by setting its Parent to Apollo's ID.
                var ids = new[] { "Apollo", "Gemini", "Mercury" }.Select(name => (string)server.Json(server.Send(HttpMethod.Post, "/api/projects/Example.Project", token, "{\"Name\":\"" + name + "\"}"))["ID"]).ToArray();
                server.Send(HttpMethod.Patch, "/api/projects/" + ids[1], token, "{\"Parent\":\"" + ids[0] + "\"}");

                Assert.Equal(new[] { "Gemini" }, server.Json(server.Send(HttpMethod.Get, "/api/projects/" + ids[0] + "/SubProjects", token)).Select(i => (string)i["Name"]));
                // Apollo and Mercury have no Parent, so Parent.Name reads through a null
                // reference. The filter still works and returns Gemini alone.
                Assert.Equal(new[] { "Gemini" }, server.Json(server.Send(HttpMethod.Get, "/api/projects/Example.Project?where=Parent.Name%3D%3D%22Apollo%22", token)).Select(i => (string)i["Name"]));
                // The entity's JSON lists its sub-projects as objects that carry an "ID".
                Assert.Equal(new[] { ids[1] }, server.Json(server.Send(HttpMethod.Get, "/api/projects/" + ids[0], token))["SubProjects"].Select(i => (string)i["ID"]));
            }
        }

        /// <summary>
        /// Gives Name, Description, then each tag, in that order. It expects a "Tags" array in the
        /// answer; an empty array adds nothing.
        /// </summary>
        private static string[] Values(HttpResponseMessage response, ApiServer server)
        {
            var project = server.Json(response);
            return new[] { (string)project["Name"], (string)project["Description"] }.Concat(project["Tags"].Select(i => (string)i)).ToArray();
        }

        [Fact]
        public void AHandWrittenResource()
        {
            using (var server = new ApiServer())
            {
                // The project is saved and flushed directly through the entity model, so the
                // hand-written /api/tags handler can find it by ID.
                var token = server.SignIn();
                var project = new Example.Project { Name = "Apollo" };
                project.Save();
                EntityStore.Flush();
                // POST adds the tag and answers with the project's tag list. GET then lists the
                // same tag.
                var tagged = server.Send(HttpMethod.Post, "/api/tags", token, "{\"Project\":\"" + project.ID + "\",\"Tag\":\"moon\"}");
                Assert.Equal(new[] { "moon" }, server.Json(tagged).Select(i => (string)i));
                Assert.Equal(new[] { "moon" }, server.Json(server.Send(HttpMethod.Get, "/api/tags", token)).Select(i => (string)i));
                var put = server.Send(HttpMethod.Put, "/api/tags", token, "{}");
                Assert.Equal(HttpStatusCode.MethodNotAllowed, put.StatusCode);
                Assert.Equal("not_supported", (string)server.Json(put)["Code"]);
            }
        }
    }
}
