using System.Threading.Tasks;
using Stubs;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using Xamarin.Forms;
using Xunit;

// The services are static and share Settings and one database, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORRELIN.Tests
{
    /// <summary>
    /// Does the app host's part, as Forms.Init and the app's start do on a phone.
    /// </summary>
    static class Phone
    {
        public const string DeviceId = "test-android-device";

        public static async Task OpenDatabase()
        {
            Device.PlatformServices = new PlatformServices(Device.Android);
            Settings.Instance.AndroidDeviceId = DeviceId;
            await DBService.Instance.CheckDatabase();
        }
    }
}
