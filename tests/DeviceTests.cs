using System;
using System.IO;
using TalriRen.Data;
using TalriRen.Droid.Client;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// The app as a person starts it: the device hosts it on a fresh data folder.
    /// </summary>
    [Collection("TFMDBManager")]
    public class DeviceTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "talriren-device-" + Guid.NewGuid().ToString("N"));

        public DeviceTests()
        {
            // Unset, the database lives in the device's files folder.
            TFMDBManager.DatabaseFolder = null;
        }

        public void Dispose()
        {
            TFMDBManager.DatabaseFolder = null;
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
        }

        [Fact]
        public void FreshDeviceShowsSignInAndSkipShowsTheTaskList()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);

            string start = device.Start();
            Assert.Contains("== SignIn ==", start);
            Assert.Contains("SkipBtn \"Skip\"", start);
            Assert.DoesNotContain("CRASH", start);

            string main = device.Execute("tap SkipBtn");
            Assert.Contains("== Main ==", main);
            Assert.Contains("DragSortListView lv_Tasks", main);
            Assert.DoesNotContain("CRASH", main);
        }
    }
}
