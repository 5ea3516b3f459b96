/*
 * Declares directory creation, which returns a string, and directory deletion, which returns a
 * bool.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IDirectoryService
    {
        string CreateDirectory(string directoryName);
        bool DeleteDirectory(string directoryPath);
    }
}
