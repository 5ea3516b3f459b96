// Stand-in for Xamarin.Essentials.SecureStorage, whose real one throws on plain .NET. On a phone
// the values are encrypted under a key that the platform's keystore holds; this machine has no
// keystore, so they are only kept apart from the preferences, in securestorage.json in
// FileSystem.AppDataDirectory, and last across launches.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string FileName = "securestorage.json";

        public static Task<string> GetAsync(string key) => Task.FromResult(Preferences.Read(FileName, key));

        public static Task SetAsync(string key, string value)
        {
            Preferences.Write(FileName, key, value);
            return Task.CompletedTask;
        }
    }
}
