/*
 * Starts the web service. It first reads the service settings and copies the token timeout, HASP
 * and revenue-service values into GlobalData. It then configures the listener, controllers and
 * optional Swagger, and runs. The settings must be read first, because both the listener and the
 * Swagger setup depend on them.
 */
using System.Net;
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Models;
using OAWebAPI;
using OAWebAPI.Swagger;

// settings of the service: OAWebAPI.config beside the program
ReadWebAPIconfig WebAPIconfig = new ReadWebAPIconfig();
WebAPIconfig.Get();
GlobalData.TokenTimOutLimitInMinutes = WebAPIconfig.TokenTimOutLimitInMinutes;
GlobalData.HASP_IsLocal = WebAPIconfig.HASP_IsLocal;
GlobalData.HASP_IPAddress = WebAPIconfig.HASP_IPAddress;
GlobalData.RevenueServiceURL = WebAPIconfig.RevenueServiceURL;

var builder = WebApplication.CreateBuilder(args);
if (!WebAPIconfig.UseIIS)
{
    // Without IIS the service listens only on the loopback address at the configured port. HTTPS
    // is added only when a certificate file is named.
    builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, WebAPIconfig.PortNumber, listenOptions =>
    {
        if (WebAPIconfig.CertificateFile != "") listenOptions.UseHttps(WebAPIconfig.CertificateFile, WebAPIconfig.CertificatePassword);
    }));
}
builder.Services.AddControllers();

// one Swagger document for each group of controllers
string[] Groups = typeof(ReadWebAPIconfig).Assembly.GetTypes()
    .Select(t => t.GetCustomAttribute<ApiExplorerSettingsAttribute>()?.GroupName)
    .Where(g => g != null).Distinct().ToArray();
if (WebAPIconfig.UseSwagger)
{
    builder.Services.AddSwaggerGen(c =>
    {
        foreach (string Group in Groups) c.SwaggerDoc(Group, new OpenApiInfo { Title = Group, Version = "v1" });
        c.OperationFilter<SwaggerIgnoreQueryOperationFilter>();
        c.OperationFilter<SwaggerMaskQueryPasswordFilter>();
    });
}

var app = builder.Build();
if (WebAPIconfig.UseSwagger)
{
    app.UseSwagger();
    app.UseSwaggerUI(c =>
    {
        // Each group name is escaped because it becomes a path segment of its Swagger JSON URL.
        foreach (string Group in Groups) c.SwaggerEndpoint("/swagger/" + Uri.EscapeDataString(Group) + "/swagger.json", Group);
    });
}
app.MapControllers();
app.Run();

public partial class Program { }
