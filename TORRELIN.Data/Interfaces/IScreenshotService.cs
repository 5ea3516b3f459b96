/*
 * Declares starting and stopping screenshot monitoring; both return void, so neither can be
 * awaited.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IScreenshotService
    {
        void StartMonitoringScreenshotsAsync();
        void StopMonitoringScreenshots();
    }
}
