// Stand-in of the app's backend server (not the real one): the endpoints the app's API client
// (TFMAPI) calls. Users, tasks and forecasts are kept in memory (see Backend).
using System;
using System.Globalization;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace TalriRen.Server
{
    /// <summary>
    /// Starts the server stand-in. Tests start it in-process on a free loopback port with
    /// Start("http://127.0.0.1:0") and read the port from Urls.
    /// </summary>
    public static class ServerHost
    {
        public static WebApplication Start(string url)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ApplicationName = typeof(ServerHost).Assembly.GetName().Name,
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            MapEndpoints(app, new Backend());
            app.Start();
            return app;
        }

        static void MapEndpoints(WebApplication app, Backend backend)
        {
            app.MapPost("/api/users/signup", (JsonObject body) => Answer(backend.SignUp(body)));
            app.MapPost("/api/users/login", (JsonObject body) => Answer(backend.LogIn(body)));
            app.MapPost("/api/users/facebook", (JsonObject body) => Answer(backend.SignInWithFacebook(body)));
            app.MapPost("/api/users/google", (JsonObject body) => Answer(backend.SignInWithGoogle(body)));
            app.MapPost("/api/users/google/authorize", (HttpRequest request, JsonObject body) =>
                Answer(backend.AuthorizeGoogle(UserId(request), body)));
            app.MapPut("/api/account", (HttpRequest request, JsonObject body) => Answer(backend.EditAccount(UserId(request), body)));
            app.MapPut("/api/profile", (HttpRequest request, JsonObject body) => Answer(backend.EditProfile(UserId(request), body)));
            app.MapPut("/api/devices/push", (HttpRequest request, JsonObject body) =>
                Answer(backend.SetPushToken(UserId(request), body)));
            app.MapPost("/api/tasks", (HttpRequest request, JsonObject body) =>
                Answer(backend.UploadTasks(UserId(request), DeviceId(request), body)));
            app.MapGet("/api/changes", (HttpRequest request) => Answer(backend.GetChanges(UserId(request), DeviceId(request))));
            app.MapPost("/api/tasks/{id}/share", (HttpRequest request, string id, JsonObject body) =>
                Answer(backend.ShareTask(UserId(request), DeviceId(request), id, body)));
            app.MapGet("/api/providers", (string type = null, string popular = null, string term = null) =>
                Answer(backend.ListProviders((int?)ParseNumber(type), popular == "true", term)));
            app.MapGet("/api/providers/{id}", (string id) => Answer(backend.GetProvider(id)));
            app.MapPost("/api/providers/{id}/link", (HttpRequest request, string id, JsonObject body) =>
                Answer(backend.LinkProvider(UserId(request), id, body)));
            app.MapPut("/api/billservice/accounts", (JsonObject body) => Answer(backend.AddBillServiceAccount(body)));
            app.MapPost("/api/billservice", (HttpRequest request) => Answer(backend.OpenBillService(UserId(request))));
            app.MapPost("/api/billservice/connect", (HttpRequest request, JsonObject body) =>
                Answer(backend.ConnectBillService(UserId(request), body)));
            app.MapGet("/api/subaccounts", (HttpRequest request) => Answer(backend.GetSubAccounts(UserId(request))));
            app.MapPost("/api/subaccounts", (HttpRequest request, JsonObject body) => Answer(backend.AddSubAccount(UserId(request), body)));
            app.MapDelete("/api/subaccounts", (HttpRequest request, string id = null, string providerId = null) =>
                Answer(backend.RemoveSubAccount(UserId(request), id, providerId)));
            app.MapPut("/api/taskrabbit", (HttpRequest request, JsonObject body) => Answer(backend.SetTaskRabbitLink(UserId(request), body)));
            app.MapPut("/api/weather/tomorrow", (JsonObject body) => Answer(backend.SetForecast(body)));
            app.MapGet("/api/weather/tomorrow", (string latitude, string longitude) =>
                Answer(backend.GetForecast(ParseNumber(latitude), ParseNumber(longitude))));
            app.MapPut("/api/weather/today", (JsonObject body) => Answer(backend.SetForecast(body, true)));
            app.MapGet("/api/weather/today", (string latitude, string longitude) =>
                Answer(backend.GetForecast(ParseNumber(latitude), ParseNumber(longitude), true)));
            app.MapGet("/terms", () => Page("Terms of Service"));
            app.MapGet("/privacy", () => Page("Privacy Policy"));
            app.MapGet("/taskrabbit", (string title = null) => Page("Errand: " + title));
            app.MapGet("/mobile/Gifts", (string name = null) => Page("Gifts: " + name));
        }

        /// <summary>
        /// A plain web page of the server with this title (the app's web view and the browser
        /// open them).
        /// </summary>
        static IResult Page(string title)
        {
            title = WebUtility.HtmlEncode(title);
            return Results.Content("<!DOCTYPE html><html><head><title>" + title + "</title></head><body><h1>" + title + "</h1></body></html>", "text/html");
        }

        static IResult Answer(Backend.Reply reply)
        {
            return Results.Json(reply.Body ?? new JsonObject(), statusCode: reply.Status);
        }

        static string UserId(HttpRequest request)
        {
            return request.Headers["X-User-Id"].ToString();
        }

        static string DeviceId(HttpRequest request)
        {
            return request.Headers["X-Device-Id"].ToString();
        }

        static double? ParseNumber(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }
    }
}
