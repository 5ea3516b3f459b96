// Stand-in for Microsoft.AppCenter.Analytics: each tracked event becomes one line of appcenter.log.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static Task SetEnabledAsync(bool enabled) => Task.CompletedTask;

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Append("Event " + name, properties);
        }
    }
}
