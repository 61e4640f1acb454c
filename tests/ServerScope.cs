using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using TalriRen.Server;
using TalriRen.Utilities;

namespace TalriRen.Tests
{
    /// <summary>
    /// The server stand-in started in-process on a free loopback port, with SERVER_URL pointed at
    /// it until the scope is disposed.
    /// </summary>
    sealed class ServerScope : IDisposable
    {
        readonly string previousServerUrl = Environment.GetEnvironmentVariable(TFMAPI.ServerAddressSetting);

        public readonly WebApplication App = ServerHost.Start("http://127.0.0.1:0");

        public string Url
        {
            get { return App.Urls.First(); }
        }

        public ServerScope()
        {
            Environment.SetEnvironmentVariable(TFMAPI.ServerAddressSetting, Url + "/");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(TFMAPI.ServerAddressSetting, previousServerUrl);
            App.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)App).Dispose();
        }
    }
}
