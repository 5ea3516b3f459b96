/*
 * Checks what LoggerService records by polling the appcenter.log file in the app data folder for
 * the line that holds a unique tag. Each test puts a fresh GUID in its properties, so lines from
 * other tests or earlier runs are never taken for its own. The found line is then checked for the
 * event name, the user, device and type fields added from Settings, and an attached error log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using Xamarin.Essentials;
using Xunit;

namespace TORRELIN.Tests
{
    /// <summary>
    /// Reads back what LoggerService tracked from the analytics stand-in's appcenter.log.
    /// </summary>
    public class LoggerServiceTests
    {
        /// <summary>
        /// Polls up to 100 times with 50 ms pauses, about five seconds in all, because tracking is
        /// written asynchronously. It returns the first line that contains the tag and throws a
        /// TimeoutException if none appears.
        /// </summary>
        static async Task<string> TrackedLine(string tag)
        {
            string path = Path.Combine(FileSystem.AppDataDirectory, "appcenter.log");
            for (int attempt = 0; attempt < 100; attempt++)
            {
                string line = File.Exists(path) ? File.ReadLines(path).FirstOrDefault(l => l.Contains(tag)) : null;
                if (line != null)
                    return line;
                await Task.Delay(50);
            }
            throw new TimeoutException("Nothing tracked for " + tag);
        }

        [Fact]
        public async Task TrackEventAddsTheUserDeviceAndTypeWhenAUserIsSet()
        {
            Guid user = Guid.NewGuid(), player = Guid.NewGuid();
            Settings.Instance.AppUserId = user;
            Settings.Instance.PlayerId = player;
            Settings.Instance.DeviceType = "Android_Phone";
            string tag = Guid.NewGuid().ToString();

            LoggerService.Instance.TrackEvent("VisitOpened", new Dictionary<string, string> { { "tag", tag } });

            string line = await TrackedLine(tag);
            // The user is reset before the asserts, so a failing assert does not leave a user set
            // on the shared Settings for later tests.
            Settings.Instance.AppUserId = Guid.Empty;
            Assert.StartsWith("Event VisitOpened {", line);
            Assert.Contains("UI=" + user, line);
            Assert.Contains("DI=" + player, line);
            Assert.Contains("DT=Android_Phone", line);
        }

        [Fact]
        public async Task TrackAnalyticsEventKeepsTheWholeName()
        {
            string tag = Guid.NewGuid().ToString();

            LoggerService.Instance.TrackAnalyticsEvent("ClockInPressed", new Dictionary<string, string> { { "tag", tag } });

            Assert.StartsWith("Event ClockInPressed {", await TrackedLine(tag));
        }

        [Fact]
        public async Task TrackErrorAttachesTheMessageAsErrorLogs()
        {
            string tag = Guid.NewGuid().ToString();

            LoggerService.Instance.TrackError(new InvalidOperationException(tag), null, false, "request details");

            string line = await TrackedLine(tag);
            Assert.Contains("System.InvalidOperationException", line);
            Assert.Contains("[ErrorLogs.txt: request details]", line);
        }
    }
}
