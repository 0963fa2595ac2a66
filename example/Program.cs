using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Adapter;
using CALRIBEX.LANVARO.API.Http;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.Principal;
using Microsoft.AspNetCore.Builder;

// The host's part: the web host, the application started at the example's folder, and the
// requests handed to the framework. A fresh store is set up with the first user, "admin", whose
// password is mailed to the administrator's address.
var builder = WebApplication.CreateBuilder(args);
var web = builder.Build();
var application = Application.Start(builder.Environment.ContentRootPath);
if (!AdapterFactory.IsStoreValid)
{
    EntityStoreAdministrator.Implement(application.Variables.ConnectionString, true, "admin", application.Configuration.Administrator.Email);
    User.GetByUsername("admin").ResendWelcomeMessage();
    EntityStore.Flush();
}
web.UseApi();
web.Run();
