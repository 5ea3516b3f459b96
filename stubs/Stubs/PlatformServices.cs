// Stand-in for the phone platform behind Xamarin.Forms' Device: what Forms.Init sets on a phone.
// Only RuntimePlatform is served; every other member throws NotSupportedException.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs
{
    /// <summary>
    /// RuntimePlatform is whatever string the caller passes, unchecked, and Device.RuntimePlatform
    /// reads it from here, so the tests can switch between Android and iOS; on a phone the platform
    /// reports its own value.
    /// </summary>
    public class PlatformServices : IPlatformServices
    {
        public PlatformServices(string runtimePlatform)
        {
            RuntimePlatform = runtimePlatform;
        }

        public string RuntimePlatform { get; }

        public bool IsInvokeRequired => throw new NotSupportedException();
        public OSAppTheme RequestedTheme => throw new NotSupportedException();
        public void BeginInvokeOnMainThread(Action action) => throw new NotSupportedException();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Assembly[] GetAssemblies() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }
}
