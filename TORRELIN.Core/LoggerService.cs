/*
 * Sends crash reports, errors and analytics events to App Center through one shared, replaceable
 * instance. Constructing a logger starts the SDK unless shouldNotUse is set, in which case every
 * tracking method returns at once; SetLoggerInstance swaps Instance for a new logger of either
 * kind. Each tracking method starts initialization itself while init is still false. It fills in
 * identifying properties from Settings where the caller left them out, then makes the SDK call on
 * a background task. The tracking methods are async void, so callers can neither await them nor
 * catch their failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Interfaces;

namespace TORRELIN.Core
{
    public class LoggerService : ILogger
    {
        public static LoggerService Instance { get; private set; } = new LoggerService();
        /// <summary>
        /// When true, InitializeLogging and every Track method return without doing anything.
        /// </summary>
        public bool ShouldNotUse { get; private set; }
        /// <summary>
        /// Read by the Track methods to decide whether InitializeLogging still has to run.
        /// </summary>
        bool init = false;

        public static void SetLoggerInstance(bool shouldNotUse = false)
        {
            // Replaces the shared logger, and the new one runs its own initialization; code that
            // kept a reference to the old Instance goes on using that one.
            Instance = new LoggerService(shouldNotUse);
        }

        public LoggerService()
        {
            InitializeLogging();
        }

        public LoggerService(bool shouldNotUse)
        {
            ShouldNotUse = shouldNotUse;
            InitializeLogging();
        }

        /// <summary>
        /// Declared async void, so constructors return before startup finishes. init is set before
        /// the first await, so a tracking call made in that window does not start it again.
        /// </summary>
        public async void InitializeLogging()
        {
            if (ShouldNotUse)
                return;
            init = true;

            Microsoft.AppCenter.AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;

            AppCenter.Start("android=YOUR_ANDROID_APP_SECRET;" + "ios=YOUR_IOS_APP_SECRET;", typeof(Analytics), typeof(Crashes));

            if (Settings.Instance.AppUserId != Guid.Empty)
                AppCenter.SetUserId(Settings.Instance.AppUserId.ToString());

            await Crashes.SetEnabledAsync(true);
            await Analytics.SetEnabledAsync(true);

            // Returning false sends crash reports without waiting for the user to confirm them.
            Crashes.ShouldAwaitUserConfirmation = () =>
            {
                //We are not displaying any Alerts to the user
                return false;
            };

            Crashes.FailedToSendErrorReport += Crashes_FailedToSendErrorReport;
            try
            {
                // A crash from the previous session is reported again as an error tagged
                // Source=LastAppCrash; if the report has no exception, only an UndetectedCrash
                // event is recorded.
                if (await Crashes.HasCrashedInLastSessionAsync())
                {
                    ErrorReport errorReport = await Crashes.GetLastSessionCrashReportAsync();
                    if ((errorReport != null) && (errorReport.Exception != null))
                    {
                        Crashes.TrackError(errorReport.Exception, new Dictionary<string, string> { { "Source", "LastAppCrash" } });
                    }
                    else
                    {
                        TrackEvent("UndetectedCrash");
                    }
                }
                if (await Crashes.HasReceivedMemoryWarningInLastSessionAsync())
                {
                    TrackEvent("LowMemoryWarning");
                }
            }
            catch (Exception ex)
            {
                // Goes through the static Instance rather than this object, which may differ if
                // SetLoggerInstance has replaced it since.
                Instance.TrackError(ex);
            }
        }

        void Crashes_FailedToSendErrorReport(object sender, FailedToSendErrorReportEventArgs e)
        {
            try
            {
                // A failed report upload is recorded as an analytics event; if that call throws,
                // the exception is tracked as an error.
                TrackEvent("LogSendFailed");
            }
            catch (Exception ex)
            {
                TrackError(ex);
            }
        }

        /// <summary>
        /// For Analytics events tracking with TrackAnalyticsEvent method
        /// Avoid using it often to avoid throttling by AppCenter. Track events only when needed
        /// </summary>
        public async void TrackAnalyticsEvent(string name, IDictionary<string, string> properties = null)
        {
            if (ShouldNotUse)
                return;

            // Event names are cut to 256 characters, the longest name the analytics service takes.
            if (name.Length > 256)
            {
                name = name.Substring(0, 256);
            }
            if (!init)
            {
                InitializeLogging();
            }
            if (properties == null)
            {
                properties = new Dictionary<string, string>();
            }
            // Values the caller already set for UI, DI and DT are kept, and missing ones are
            // filled from Settings even when the user id is empty. The dictionary passed in is
            // changed in place, so the caller sees the added keys.
            if (!properties.Keys.Contains("UI"))
                properties.Add("UI", Settings.Instance.AppUserId.ToString());
            if (!properties.Keys.Contains("DI"))
                properties.Add("DI", Settings.Instance.PlayerId.ToString());
            if (!properties.Keys.Contains("DT"))
                properties.Add("DT", Settings.Instance.DeviceType.ToString());

            // The SDK call runs on a thread-pool task, not on the calling thread.
            await Task.Run(() =>
            {
                Analytics.TrackEvent(name, properties);
            });
        }

        public async void TrackError(Exception ex, IDictionary<string, string> properties = null, bool ShouldLog = false, string errorMessage = "")
        {
            if (ShouldNotUse || ex == null)
                return;

            if (!init)
            {
                InitializeLogging();
            }
            // UI is added only when a user id is set; with an empty Guid and no properties passed,
            // the SDK receives null properties.
            if (Settings.Instance.AppUserId != Guid.Empty)
            {
                if (properties == null)
                {
                    properties = new Dictionary<string, string>();
                }
                if (!properties.Keys.Contains("UI"))
                    properties.Add("UI", Settings.Instance.AppUserId.ToString());
            }
            // A non-empty errorMessage is attached to the report as a text file named
            // ErrorLogs.txt; otherwise the exception is sent with its properties only.
            if (!String.IsNullOrEmpty(errorMessage))
            {
                var attachment = ErrorAttachmentLog.AttachmentWithText(errorMessage, "ErrorLogs.txt");
                ErrorAttachmentLog[] logs = { attachment };
                await Task.Run(() =>
                {
                    Crashes.TrackError(ex, properties, logs);
                });

            }
            else
            {
                await Task.Run(() =>
                {
                    Crashes.TrackError(ex, properties);
                });
            }
        }

        /// <summary>
        /// For Analytics events tracking with TrackEvent method
        /// Avoid using it often to avoid throttling by AppCenter. Track events only when needed
        /// </summary>
        public async void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (ShouldNotUse)
                return;

            if (!init)
            {
                InitializeLogging();
            }
            // Unlike TrackAnalyticsEvent, this method adds none of the three identifying
            // properties when the user id is the empty Guid, and it passes the name on without
            // shortening it.
            if (Settings.Instance.AppUserId != Guid.Empty)
            {
                if (properties == null)
                {
                    properties = new Dictionary<string, string>();
                }
                if (!properties.Keys.Contains("UI"))
                    properties.Add("UI", Settings.Instance.AppUserId.ToString());
                if (!properties.Keys.Contains("DI"))
                    properties.Add("DI", Settings.Instance.PlayerId.ToString());
                if (!properties.Keys.Contains("DT"))
                    properties.Add("DT", Settings.Instance.DeviceType.ToString());
            }
            await Task.Run(() =>
            {
                Analytics.TrackEvent(name, properties);
            });

        }
    }
}
