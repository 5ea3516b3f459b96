/*
 * Declares file helpers: read as a Stream or JSON string, get a write path, save text or bytes and
 * get a string back, check and delete a path, delete the LiteDB file, and an awaitable save that
 * returns a bool.
 */
using System.IO;
using System.Threading.Tasks;

namespace TORRELIN.Data.Interfaces
{
    public interface IFile
    {
        Stream ReadFileAsStream(string fileName);
        string GetFilePathToWrite(string fileName);
        string SaveTextFileToDocuments(string text, string Name);
        string SaveFile(byte[] bytes, string Name);
        bool FileExists(string path);
        bool DeleteFile(string path);
        string ReadFileAsJSON(string fileName);
        void DeleteLiteDBFile();
        Task<bool> SaveTextFileToFileSystem(string text, string Name);
    }
}
