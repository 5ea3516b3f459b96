/*
 * Declares one upload method. It requires visitId, screen, page type, media type and folder name,
 * while byteArray, filePath, audioStream and textString default to null so callers pass their
 * content by name.
 */
using System.IO;
using System.Threading.Tasks;
using TORRELIN.Data.Models;

namespace TORRELIN.Data.Interfaces
{
    public interface ISaveLocalFileAndUploadToAws
    {
        Task<FileUploadResponseModel> SaveLocalFileAndUpload(string visitId, ScreenModel currentScreen, string pageType, string mediaType, string folderName, byte[] byteArray = null, string filePath = null, Stream audioStream = null, string textString = null);
    }
}
