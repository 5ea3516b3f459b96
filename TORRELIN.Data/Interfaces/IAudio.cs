/*
 * Declares one method that takes a file name and a byte array and returns an int.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IAudio
    {
        int PlayAudioFile(string fileName, byte[] bytes);
    }
}
