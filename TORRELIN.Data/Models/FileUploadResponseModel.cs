/*
 * Holds a list of presigned URLs and two flags telling a storage failure from a server failure.
 */
using System.Collections.Generic;

namespace TORRELIN.Data.Models
{
    public class FileUploadResponseModel
    {
        public List<string> PreSignedUrls { get; set; }
        public bool IsStorageError { get; set; }
        public bool IsServerError { get; set; }
    }
}
