// Stand-in of the app's backend server (not the real one): serves the calls of the app's API
// client (TFMAPI) on a loopback address, with all data in memory.
//     dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using TalriRen.Server;

var url = new ConfigurationBuilder().AddCommandLine(args).Build()["urls"] ?? "http://127.0.0.1:5080";
var app = ServerHost.Start(url);
Console.WriteLine("Backend stand-in listening on " + string.Join(", ", app.Urls));
app.WaitForShutdown();
