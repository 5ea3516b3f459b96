// Stand-in for Microsoft.AppCenter.Crashes: each tracked error becomes one line of appcenter.log,
// with its attachments' text. There was never a crash or a memory warning in the last session.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// Enabling does nothing here and the confirmation callback is stored but never called, while
    /// App Center turns reporting on or off and calls that callback before it sends a crash report.
    /// </summary>
    public class ErrorReport
    {
        public Exception Exception { get; set; }
    }

    public class FailedToSendErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }
    }

    public class ErrorAttachmentLog
    {
        public string Text { get; private set; }
        public string FileName { get; private set; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog { Text = text, FileName = fileName };
        }
    }

    public static class Crashes
    {
        public static Func<bool> ShouldAwaitUserConfirmation { get; set; }

#pragma warning disable CS0067
        public static event EventHandler<FailedToSendErrorReportEventArgs> FailedToSendErrorReport;
#pragma warning restore CS0067

        public static Task SetEnabledAsync(bool enabled) => Task.CompletedTask;

        public static Task<bool> HasCrashedInLastSessionAsync() => Task.FromResult(false);

        public static Task<ErrorReport> GetLastSessionCrashReportAsync() => Task.FromResult<ErrorReport>(null);

        public static Task<bool> HasReceivedMemoryWarningInLastSessionAsync() => Task.FromResult(false);

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            string text = "Error " + exception.GetType().FullName + ": " + exception.Message;
            foreach (var attachment in attachments ?? Array.Empty<ErrorAttachmentLog>())
                text += " [" + attachment.FileName + ": " + attachment.Text + "]";
            AppCenter.Append(text, properties);
        }
    }
}
