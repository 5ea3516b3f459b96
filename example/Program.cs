// One short example of the libraries: it does the app host's part, then saves and uploads media,
// translates a text and lists the local tables, against the stand-in server in stubs/ApiServer.
// Usage: dotnet run --project example -- SERVER_URL TEXT TARGET_LANGUAGE [FILE...]
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Stubs;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Interfaces;
using TORRELIN.Data.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

if (args.Length < 3)
{
    Console.WriteLine("Usage: dotnet run --project example -- SERVER_URL TEXT TARGET_LANGUAGE [FILE...]");
    return 1;
}
string server = args[0].TrimEnd('/') + "/";

// The app host's part: the platform, as Forms.Init sets it, and a device id for the database key.
Device.PlatformServices = new PlatformServices(Device.Android);
if (string.IsNullOrEmpty(Settings.Instance.AndroidDeviceId))
    Settings.Instance.AndroidDeviceId = Guid.NewGuid().ToString();

Settings.Instance.ApiBaseUrl = server;
Settings.Instance.TranslatorTokenUrl = server + "sts/v1.0/issueToken";
Settings.Instance.TranslatorUrl = server + "v2/Http.svc/";

await DBService.Instance.CheckDatabase();
await DBService.Instance.DeleteAllLite<SecureSettingsModel>();
await DBService.Instance.InsertLite(new SecureSettingsModel
{
    Token = Convert.ToHexString(Encoding.ASCII.GetBytes("example-caregiver-token")),
    SelectedGlobalProviderId = "provider-1",
    SelectedGlobalOfficeId = "office-1"
});

var uploader = new SaveLocalFileAndUploadToAws(new AppDataDirectoryService());
foreach (string file in args.Skip(3))
{
    if (!File.Exists(file))
    {
        Console.WriteLine($"{file}: no such file, skipped");
        continue;
    }
    var result = await uploader.SaveLocalFileAndUpload("example-visit", new ScreenModel { IsClockIn = true }, "example_",
        Path.GetExtension(file), "media", File.ReadAllBytes(file), file);
    Console.WriteLine($"{file}: {JsonConvert.SerializeObject(result)}");
}

string language = LanguageTranslatorService.Instance.DetectLanguage(args[1]);
Console.WriteLine($"Detected language: {language}");
Console.WriteLine($"Translation to {args[2]}: {LanguageTranslatorService.Instance.Translate(args[1], language, args[2])}");

foreach (var table in await DBService.Instance.GetAllTableInfo())
    Console.WriteLine($"{table.TableName}: {table.TableCount}");

LoggerService.Instance.TrackEvent("ExampleRun");
// TrackEvent returns before the event is written; give it a moment before the process ends.
await System.Threading.Tasks.Task.Delay(500);
Console.WriteLine("Event ExampleRun tracked to " + Path.Combine(FileSystem.AppDataDirectory, "appcenter.log"));
return 0;

/// <summary>
/// Makes folders under the app's data folder, as the app's platform does.
/// </summary>
class AppDataDirectoryService : IDirectoryService
{
    public string CreateDirectory(string directoryName)
    {
        return Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, directoryName)).FullName;
    }

    public bool DeleteDirectory(string directoryPath)
    {
        Directory.Delete(directoryPath, true);
        return true;
    }
}
