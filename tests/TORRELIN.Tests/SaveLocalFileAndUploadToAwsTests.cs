/*
 * Drives SaveLocalFileAndUploadToAws end to end against the test server. Uploader signs in, clears
 * the MediaModel rows and points the API base URL at the server. The nested DirectoryService puts
 * visit folders under the app data folder's media directory. Each save writes a file into the
 * visit's notes folder and records a MediaModel row. When connected, the file is uploaded either
 * alone through a presigned URL or in one zip with the same visit's pending files. The result
 * flags storage or server errors, and a row's IsUploaded flag shows whether its file was sent.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Interfaces;
using TORRELIN.Data.Models;
using Xamarin.Essentials;
using Xunit;

namespace TORRELIN.Tests
{
    [Collection("ApiServer")]
    public class SaveLocalFileAndUploadToAwsTests
    {
        /// <summary>
        /// Makes folders under the app's data folder, as the app's platform does.
        /// </summary>
        class DirectoryService : IDirectoryService
        {
            public string CreateDirectory(string directoryName)
            {
                // Creating a folder that already exists does no harm, so this call also looks up a
                // folder's path, as SavedFile uses it.
                return Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, "media", directoryName)).FullName;
            }

            public bool DeleteDirectory(string directoryPath)
            {
                Directory.Delete(directoryPath, true);
                return true;
            }
        }

        readonly ApiServer server;
        /// <summary>
        /// A fresh visit id for each test instance keeps one test's files, server storage and
        /// MediaModel rows apart from another's.
        /// </summary>
        readonly string visitId = "visit-" + Guid.NewGuid().ToString("N");

        public SaveLocalFileAndUploadToAwsTests(ApiServer server)
        {
            this.server = server;
        }

        async Task<SaveLocalFileAndUploadToAws> Uploader(string officeId = "office-1")
        {
            // The officeId parameter goes into the stored sign-in, which lets a test supply an
            // empty office.
            await RestClientTests.SignIn(officeId: officeId);
            await DBService.Instance.DeleteAllLite<MediaModel>();
            Settings.Instance.ApiBaseUrl = server.BaseUrl;
            return new SaveLocalFileAndUploadToAws(new DirectoryService());
        }

        string SavedFile(string extension)
        {
            // Single fails the lookup unless exactly one file with that extension is in the
            // visit's notes folder.
            return Directory.GetFiles(new DirectoryService().CreateDirectory(visitId + "/notes"), "*" + extension).Single();
        }

        [Fact]
        public async Task APictureFromBytesUploadsAloneThroughAPresignedUrl()
        {
            var uploader = await Uploader();
            byte[] picture = { 137, 80, 78, 71, 1, 2, 3 };

            var result = await uploader.SaveLocalFileAndUpload(visitId, new ScreenModel { IsClockIn = true }, "signature_", ".png", "notes", picture);

            Assert.False(result.IsStorageError);
            Assert.Single(result.PreSignedUrls);
            Assert.Equal(picture, await new HttpClient().GetByteArrayAsync(result.PreSignedUrls[0]));
            // The saved name is expected to begin with Constants.ClockIn before the prefix,
            // because the screen passed is a clock-in.
            Assert.StartsWith(Constants.ClockIn + "signature_", Path.GetFileName(SavedFile(".png")));
            Assert.True((await DBService.Instance.GetLiteByFilter<MediaModel>(m => m.VisitId == visitId)).IsUploaded);
        }

        [Fact]
        public async Task FilesSavedOfflineGoWithTheNextConnectedSaveInOneZip()
        {
            var uploader = await Uploader();
            uploader.IsConnected = false;
            string otherVisit = "other-" + visitId;
            // A file for another visit is saved offline first, so the test can show that the later
            // zip takes only this visit's pending files.
            await uploader.SaveLocalFileAndUpload(otherVisit, null, "signature_", ".png", "notes", new byte[] { 9 });
            await uploader.SaveLocalFileAndUpload(visitId, null, "signature_", ".png", "notes", new byte[] { 1 });
            await uploader.SaveLocalFileAndUpload(visitId, null, "photo_", ".png", "notes", new byte[] { 2 });
            Assert.Equal(2, (await DBService.Instance.GetAllLite<MediaModel>(m => !m.IsUploaded && m.VisitId == visitId)).Count);

            uploader.IsConnected = true;
            var result = await uploader.SaveLocalFileAndUpload(visitId, null, "photo_", ".png", "notes", new byte[] { 3 });

            Assert.False(result.IsStorageError);
            // The zip lands under uploads/<visitId> in server storage. It holds the two offline
            // files plus the new one, which makes 3 entries.
            string zip = Directory.GetFiles(Path.Combine(server.Storage, "uploads", visitId)).Single();
            using (var archive = ZipFile.OpenRead(zip))
                Assert.Equal(3, archive.Entries.Count);
            Assert.All(await DBService.Instance.GetAllLite<MediaModel>(m => m.VisitId == visitId), m => Assert.True(m.IsUploaded));
            Assert.False((await DBService.Instance.GetLiteByFilter<MediaModel>(m => m.VisitId == otherVisit)).IsUploaded);
        }

        [Fact]
        public async Task AFileTheStorageDoesNotTakeIsAStorageErrorAndStaysPending()
        {
            var uploader = await Uploader();
            // A file stands where the storage would make this visit's folder.
            Directory.CreateDirectory(Path.Combine(server.Storage, "files"));
            // The resulting failure must come back as IsStorageError, with the MediaModel row
            // still not uploaded.
            File.WriteAllText(Path.Combine(server.Storage, "files", visitId), "");

            var result = await uploader.SaveLocalFileAndUpload(visitId, null, "signature_", ".png", "notes", new byte[] { 1 });

            Assert.True(result.IsStorageError);
            Assert.False((await DBService.Instance.GetLiteByFilter<MediaModel>(m => m.VisitId == visitId)).IsUploaded);
        }

        [Fact]
        public async Task AnEmptyOfficeIdIsAServerError()
        {
            // An empty office id in the sign-in makes the upload fail on the server side, and the
            // result reports it as IsServerError.
            var uploader = await Uploader(officeId: "");

            var result = await uploader.SaveLocalFileAndUpload(visitId, null, "signature_", ".png", "notes", new byte[] { 1 });

            Assert.True(result.IsServerError);
            Assert.False((await DBService.Instance.GetLiteByFilter<MediaModel>(m => m.VisitId == visitId)).IsUploaded);
        }

        [Fact]
        public async Task AVoiceRecordingGivenByPathIsCopied()
        {
            var uploader = await Uploader();
            uploader.IsConnected = false;
            string recording = Path.GetTempFileName();
            File.WriteAllBytes(recording, new byte[] { 82, 73, 70, 70 });

            await uploader.SaveLocalFileAndUpload(visitId, null, "voice_", ".wav", "notes", filePath: recording);

            Assert.Equal(File.ReadAllBytes(recording), File.ReadAllBytes(SavedFile(".wav")));

            // A path that does not exist cannot be copied. The result is a storage error and no
            // second MediaModel row is added, so only the first recording's row remains.
            var failed = await uploader.SaveLocalFileAndUpload(visitId, null, "voice_", ".wav", "notes", filePath: recording + ".missing");

            Assert.True(failed.IsStorageError);
            Assert.Single(await DBService.Instance.GetAllLite<MediaModel>(m => m.VisitId == visitId));
        }

        [Fact]
        public async Task EachNoteCapturePictureAndItsTextShareANameStemOfTheirOwn()
        {
            var uploader = await Uploader();
            uploader.IsConnected = false;
            // RandomNumber starts at 0 so every run begins from a known value. The two picture and
            // text pairs must still get distinct name stems.
            Settings.Instance.RandomNumber = 0;
            for (byte capture = 1; capture <= 2; capture++)
            {
                string picture = Path.GetTempFileName();
                File.WriteAllBytes(picture, new byte[] { 137, 80, 78, 71, capture });
                await uploader.SaveLocalFileAndUpload(visitId, null, "nc_", ".png", "notes", filePath: picture);
                await uploader.SaveLocalFileAndUpload(visitId, null, "nc_", ".txt", "notes", textString: "Note " + capture);
            }

            string folder = new DirectoryService().CreateDirectory(visitId + "/notes");
            Assert.Equal(4, Directory.GetFiles(folder).Length);
            // Maps each picture's last byte, which is its capture number, to the text file with
            // the same stem. A mismatched stem would make ReadAllText fail or pair the wrong note.
            var notes = Directory.GetFiles(folder, "*.png").ToDictionary(png => File.ReadAllBytes(png).Last(), png => File.ReadAllText(Path.ChangeExtension(png, ".txt")));
            Assert.Equal("Note 1", notes[1]);
            Assert.Equal("Note 2", notes[2]);
        }
    }
}
