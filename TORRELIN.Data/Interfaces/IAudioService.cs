/*
 * Declares one method that takes a final audio path and an audio path and returns nothing.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IAudioService
    {
        void SaveRecordingToExternalStorage(string finalAudioPath, string audioPath);
    }
}
