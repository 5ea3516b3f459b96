/*
 * Saves one piece of visit media (image bytes, a copied audio or image file, or text) in a folder
 * under the visit and records it in the local database as unsent. The name is a clock-in or
 * clock-out prefix, then the page type, a number and the extension. With internet access, a lone
 * unsent file is sent with a PUT to a presigned URL from the API, and several are zipped and
 * posted together. Upload results and REST error codes become the flags of the returned model, and
 * anything not sent stays unsent for the next save. The connection flag is read at construction
 * and then kept current by the platform's connectivity event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TORRELIN.Data;
using TORRELIN.Data.Interfaces;
using TORRELIN.Data.Models;
using TORRELIN.Data.Helpers;
using System.IO.Compression;
using System.Net;
using System.Linq.Expressions;
using System.IO;
using Xamarin.Essentials;

namespace TORRELIN.Core
{
    /// <summary>
    /// Saves one visit media file under the visit folder, records it in the local database, and
    /// when connected sends it alone or with every other unsent file of the visit as one zip.
    /// </summary>
    public class SaveLocalFileAndUploadToAws : ISaveLocalFileAndUploadToAws
    {
        /// <summary>
        /// Holds the presigned URLs from the last single-file request; it is replaced on each such
        /// request.
        /// </summary>
        List<string> result = new List<string>();

        private List<string> fileNames;

        private IRestClient restClient = RestClient.Instance;

        private readonly IDBService db = DBService.Instance;

        public bool IsConnected { get; set; }

        private readonly IDirectoryService directoryService;

        public SaveLocalFileAndUploadToAws(IDirectoryService directoryService)
        {
            // Keeps IsConnected current for the lifetime of this instance; only full Internet
            // access counts as connected.
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            // Sets the starting state, so a save made before any connectivity change still sees
            // the real network status.
            IsConnected = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
            this.directoryService = directoryService;
        }

        public static List<TORRELINApiModel> ApiList = new List<TORRELINApiModel>();

        public async Task<FileUploadResponseModel> SaveLocalFileAndUpload(string visitId, ScreenModel currentScreen, string pageType, string mediaType, string folderName, byte[] byteArray = null, string filePath = null, System.IO.Stream audioStream = null, string textString = null)
        {
            FileUploadResponseModel returnModel = new FileUploadResponseModel();
            // Gives a number from 0 to 9999, which keeps names in the same folder apart.
            int randomNumber = new Random().Next(10000);

            // On "nc_" pages a number stored by an earlier image save is reused, so the image and
            // the text saved after it share a number, e.g. "nc_note" + 4821 for both the ".png"
            // and the ".txt".
            if (pageType.Contains("nc_") && Settings.Instance.RandomNumber != 0)
            {
                randomNumber = Settings.Instance.RandomNumber;
            }

            if (mediaType.Contains(".txt") && pageType.Contains("nc_"))
            {
                // A text save on an "nc_" page clears the stored number. The number is already
                // held in randomNumber, so this file keeps it, and the next "nc_" save draws a new
                // one.
                Settings.Instance.RandomNumber = 0;
            }
            string name = string.Empty;
            if (currentScreen != null && currentScreen.IsClockIn)
            {
                name = Constants.ClockIn + pageType + randomNumber + mediaType;
            }
            else
            {
                name = Constants.ClockOut + pageType + randomNumber + mediaType;
            }

            string folderPath = visitId + "/" + folderName;
            // The visit id is the parent folder. The zip step later packs only this
            // visit/folderName directory.
            string directory = directoryService.CreateDirectory(folderPath);
            string fileFullPath = System.IO.Path.Combine(directory, name);

            try
            {
                Stream memoryStream = null;
                // The order of these branches matters. A ".png" that comes with bytes is written
                // from them and never stores its number. Only a ".png" on an "nc_" page copied
                // from filePath takes the third branch and stores its number for the matching
                // text.
                if (mediaType.Contains(".png") && byteArray != null)
                {
                    memoryStream = new MemoryStream(byteArray);

                    using (var fileStream = System.IO.File.Create(fileFullPath))
                    {
                        // Converts Stream To Byte[]
                        byte[] bytes = new byte[memoryStream.Length];
                        memoryStream.Read(bytes, 0, bytes.Length);
                        fileStream.Write(bytes, 0, bytes.Length);
                    }
                }
                else if (mediaType.Contains(".wav") && filePath != null)
                {
                    // File.Copy without overwrite throws if the name already exists. The catch
                    // below then reports it as a storage error.
                    System.IO.File.Copy(filePath, fileFullPath);
                }
                else if (mediaType.Contains(".png") && pageType.Contains("nc_"))
                {
                    Settings.Instance.RandomNumber = randomNumber;
                    System.IO.File.Copy(filePath, fileFullPath);
                }
                else if (mediaType.Contains(".txt") && pageType.Contains("nc_") && textString != null)
                {
                    System.IO.File.WriteAllText(fileFullPath, textString);
                }
            }
            catch (Exception ex)
            {
                // A file that could not be saved is neither recorded nor sent.
                LoggerService.Instance.TrackError(ex);
                returnModel.IsStorageError = true;
                return returnModel;
            }
            var mediaModel = new MediaModel
            {
                Id = Guid.NewGuid(),
                VisitId = visitId,
                FileName = name,
                IsUploaded = false
            };

            // The record is stored before the pending query, so the new file counts in
            // pendingFiles.
            await db.UpdateLite(mediaModel);
            string url = string.Empty;
            // One unsent file of this visit means only this file is pending and goes alone; more
            // than one goes as a zip of the visit's folder.
            List<MediaModel> pendingFiles = await db.GetAllLite<MediaModel>(m => m.IsUploaded == false && m.VisitId == visitId);
            try
            {
                SecureSettingsModel secureModel = new SecureSettingsModel();
                List<SecureSettingsModel> secureSettings = await db.GetAllLite<SecureSettingsModel>();
                if (secureSettings.Count > 0)
                {
                    secureModel = secureSettings.FirstOrDefault();
                }

                // for single file upload to S3
                if (IsConnected && pendingFiles?.Count <= 1)
                {
                    fileNames = new List<string>
                {
                    name
                };
                    // Asks the API for presigned URLs, one per name in fileNames. Only the first
                    // URL returned is used, for this one file.
                    url = GetBaseUrl() + "private/v1/presignedurls/provider/" + secureModel.SelectedGlobalProviderId + "/office/" + secureModel.SelectedGlobalOfficeId + "/visit/" + visitId + "/action/signedurls";

                    result = await restClient.PostAsync<List<string>>(url, fileNames, true, false, false);
                    if (result.Count > 0)
                    {
                        returnModel.PreSignedUrls = result;
                    }

                    // An empty result makes FirstOrDefault null. UploadToS3 then fails inside its
                    // own catch and returns false, so the save reports a storage error.
                    bool isUploaded = await UploadToS3(fileFullPath, result.FirstOrDefault());
                    returnModel.IsStorageError = !isUploaded;

                    // A file that the upload did not take stays unsent, and goes with the next save.
                    mediaModel.IsUploaded = isUploaded;
                    await db.UpdateLite(mediaModel);
                }

                // For zip upload to S3
                if (pendingFiles != null && pendingFiles.Count > 1 && IsConnected)
                {
                    fileNames = new List<string>
                {
                    visitId
                };

                    // create zip folder
                    var zipFileFullPath = CreateZipFolder(directory);

                    url = GetBaseUrl() + "private/v1/fileuploads/provider/" + secureModel.SelectedGlobalProviderId + "/office/" + secureModel.SelectedGlobalOfficeId + "/visit/" + visitId;
                    // Posts the zip's path to the file-upload endpoint instead of using a
                    // presigned URL. Any non-null reply counts as success.
                    var uploadResponse = await restClient.PostAsync<SuccessUploadModel>(url, zipFileFullPath, true, true, true);
                    System.IO.File.Delete(zipFileFullPath);
                    bool isUploaded = uploadResponse != null;
                    returnModel.IsStorageError = !isUploaded;
                    // Every file in the pending list is marked sent when the zip post succeeded.
                    foreach (var fileItem in pendingFiles)
                    {
                        fileItem.IsUploaded = isUploaded;
                        await db.UpdateLite(fileItem);
                    }
                }
                return returnModel;
            }
            catch (RestClientException exception)
            {
                LoggerService.Instance.TrackError(exception);

                // Pending files stay unsent on REST errors, so they are retried on the next save.

                if (exception.statusCode == HttpStatusCode.InternalServerError)
                {
                    returnModel.IsStorageError = false;
                    returnModel.IsServerError = true;
                    return returnModel;
                }

                // Error codes from the reply body decide the flags; an unlisted code, or a body that
                // is not JSON, leaves them as they were.
                ErrorHandleModel errorHandler = null;
                try
                {
                    errorHandler = JsonConvert.DeserializeObject<ErrorHandleModel>(exception.responseBody);
                }
                catch (JsonException ex)
                {
                    LoggerService.Instance.TrackError(ex);
                }
                if (errorHandler != null)
                {
                    try
                    {
                        // E0203 marks a storage fault and clears the server flag. E0013 and E0000
                        // set only the server flag and leave IsStorageError as it was.
                        if (errorHandler.ErrorCode == "E0203")
                        {
                            returnModel.IsStorageError = true;
                            returnModel.IsServerError = false;
                            return returnModel;
                        }
                        else if (errorHandler.ErrorCode == "E0013")
                        {
                            returnModel.IsServerError = true;
                            return returnModel;
                        }
                        else if (errorHandler.ErrorCode == "E0000")
                        {
                            returnModel.IsServerError = true;
                            return returnModel;
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerService.Instance.TrackError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
            }
            return returnModel;
        }

        /// <summary>
        /// Returns the stored ApiBaseUrl when one is set; otherwise chooses the API host from the
        /// stored environment, where any value other than QA or Production gives sandbox.
        /// </summary>
        private static string GetBaseUrl()
        {
            if (!string.IsNullOrEmpty(Settings.Instance.ApiBaseUrl))
            {
                return Settings.Instance.ApiBaseUrl;
            }
            else if (Settings.Instance.LiveEnvironment == LiveEnvironments.QA.ToString())
            {
                return "https://qa-api.visits.example/";
            }
            else if (Settings.Instance.LiveEnvironment == LiveEnvironments.Production.ToString())
            {
                return "https://api.visits.example/";
            }
            else
            {
                return "https://sandbox-api.visits.example/";
            }
        }

        /// <summary>
        /// Sends the file body in a PUT to the presigned URL. EnsureSuccessStatusCode throws on any
        /// non-2xx reply, and the catch turns that into false, so true means a 2xx answer. A null
        /// or malformed URL also ends in false.
        /// </summary>
        private async Task<bool> UploadToS3(string filename, string preSignedUrl)
        {
            try
            {
                using var stream = System.IO.File.OpenRead(filename);

                using var client = new HttpClient();
                var response =
                    await
                        client.PutAsync(new Uri(preSignedUrl),
                            new StreamContent(stream));

                response.EnsureSuccessStatusCode();

                return response.IsSuccessStatusCode;

            }
            catch (Exception exception)
            {
                LoggerService.Instance.TrackError(exception);
                return false;
            }
        }

        /// <summary>
        /// Writes a zip with a new GUID name into the ZipFolder directory and returns its path, or
        /// an empty string on failure. The caller deletes the zip once it is posted.
        /// </summary>
        private string CreateZipFolder(string directory)
        {
            try
            {
                var mediaDir = directoryService.CreateDirectory("ZipFolder");
                var zipFileName = Guid.NewGuid().ToString() + ".zip";
                var zipFileFullPath = System.IO.Path.Combine(mediaDir, zipFileName);
                ZipFile.CreateFromDirectory(directory, zipFileFullPath, CompressionLevel.Fastest, true);
                return zipFileFullPath;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                return "";
            }
        }

        /// <summary>
        /// Works like UploadToS3: it does a PUT of the file to the presigned URL, returns false on
        /// a non-2xx reply or any exception, and logs the error.
        /// </summary>
        private async Task<bool> UploadZipToS3(string tempFileName, string preSignedUrl)
        {
            try
            {
                using (var localStream = System.IO.File.OpenRead(tempFileName))
                {
                    using var client = new HttpClient();

                    var status =
                        await
                            client.PutAsync(new Uri(preSignedUrl),
                                new StreamContent(localStream));

                    status.EnsureSuccessStatusCode();

                    return status.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                return false;
            }
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // A change to constrained or local-only access sets IsConnected to false, so the next
            // save only records its file.
            IsConnected = e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
        }
    }
}
