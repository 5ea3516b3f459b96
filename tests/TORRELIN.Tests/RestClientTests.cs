/*
 * Exercises RestClient against the shared test API server. SignIn opens the database and stores a
 * hex-encoded token in SecureSettingsModel. The tests then cover JSON put, get and delete, posts
 * with and without the stored token, HTTP errors surfacing as RestClientException with their
 * status and body, zip uploads by file path, and the hex decoder. SignIn runs first in every
 * networked test, so the token row and the live-API flag are in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Models;
using Xunit;

namespace TORRELIN.Tests
{
    [Collection("ApiServer")]
    public class RestClientTests
    {
        readonly ApiServer server;

        public RestClientTests(ApiServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Opens the database and stores the signed-in user's token hex-encoded, as the app does.
        /// </summary>
        internal static async Task SignIn(string providerId = "provider-1", string officeId = "office-1")
        {
            await Phone.OpenDatabase();
            Settings.Instance.IsLiveApiEnabled = true;
            // Clearing the table first leaves a single token row, so repeated sign-ins across
            // tests do not pile up rows.
            await DBService.Instance.DeleteAllLite<SecureSettingsModel>();
            // The token is stored as the hex of its ASCII bytes, the same pairing HextoString
            // reverses; for example "AB" becomes "4142".
            string token = Convert.ToHexString(Encoding.ASCII.GetBytes("token-of-caregiver"));
            await DBService.Instance.InsertLite(new SecureSettingsModel { Token = token, SelectedGlobalProviderId = providerId, SelectedGlobalOfficeId = officeId });
        }

        [Fact]
        public async Task PutsReadsAndDeletesAJsonObjectAndPostsWithTheStoredToken()
        {
            await SignIn();
            var client = RestClient.Instance;
            string url = server.BaseUrl + "files/v1/screen.json";

            await client.PutAsync<string>(url, new ScreenModel { IsClockIn = true }, true);

            Assert.True((await client.GetAsync<ScreenModel>(url)).IsClockIn);
            // Asking for a string returns the raw response body, so the same object reads back as
            // its JSON text.
            Assert.Equal("{\"IsClockIn\":true}", await client.GetAsync<string>(url));
            await client.DeleteAsync<string>(url);
            await Assert.ThrowsAsync<RestClientException>(() => client.GetAsync<string>(url));

            string signedUrls = server.BaseUrl + "private/v1/presignedurls/provider/p1/office/o1/visit/v1/action/signedurls";
            var urls = await client.PostAsync<List<string>>(signedUrls, new[] { "a.png" });
            Assert.Equal(new[] { server.BaseUrl + "files/v1/a.png" }, urls);
            // Without the stored token the signed-URL endpoint answers 401, which shows that the
            // successful post above did send the token.
            var error = await Assert.ThrowsAsync<RestClientException>(() => client.PostAsync<List<string>>(signedUrls, new[] { "a.png" }, useAuthToken: false));
            Assert.Equal(HttpStatusCode.Unauthorized, error.statusCode);
        }

        [Fact]
        public async Task AMissingFileSurfacesAsRestClientExceptionWithItsStatusAndBody()
        {
            await SignIn();

            var error = await Assert.ThrowsAsync<RestClientException>(() => RestClient.Instance.GetAsync<ScreenModel>(server.BaseUrl + "files/v1/none.json"));

            Assert.Equal(HttpStatusCode.NotFound, error.statusCode);
            Assert.Equal("{\"ErrorCode\":\"E0203\"}", error.responseBody);
        }

        [Fact]
        public async Task PostWithExtraHeadersGoesThrough()
        {
            await SignIn();
            var headers = new Dictionary<string, string> { { "X-Visit", "v2" } };

            var urls = await RestClient.Instance.PostAsync<List<string>>(server.BaseUrl + "private/v1/presignedurls/provider/p1/office/o1/visit/v2/action/signedurls", new[] { "a.png", "b.txt" }, headers);

            Assert.Equal(2, urls.Count);
        }

        [Fact]
        public async Task AZipUploadLeavesJsonCallsAfterAndBesideItAsJson()
        {
            await SignIn();
            string zipPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                zip.CreateEntry("note.txt");
            string url = server.BaseUrl + "files/v3/upload.zip";

            await RestClient.Instance.PutAsyncS3Bucket<string>(url, zipPath);

            // The zip is uploaded by path and read back as text, so the stored body must equal the
            // file's contents.
            Assert.Equal(File.ReadAllText(zipPath), await RestClient.Instance.GetAsync<string>(url));
            await RestClient.Instance.PutAsync<string>(server.BaseUrl + "files/v3/after.json", new ScreenModel(), true);
            Assert.False((await RestClient.Instance.GetAsync<ScreenModel>(server.BaseUrl + "files/v3/after.json")).IsClockIn);

            // This call is started but not awaited, so the JSON put below runs while the zip
            // upload is in flight. Both must still work, and the upload returns the server's entry
            // count for the one-entry archive.
            var upload = RestClient.Instance.PostAsync<Dictionary<string, int>>(server.BaseUrl + "private/v1/fileuploads/provider/p1/office/o1/visit/v4", zipPath, true, true, true);
            await RestClient.Instance.PutAsync<string>(server.BaseUrl + "files/v4/during.json", new ScreenModel { IsClockIn = true }, true);

            Assert.Equal(1, (await upload)["Entries"]);
            Assert.True((await RestClient.Instance.GetAsync<ScreenModel>(server.BaseUrl + "files/v4/during.json")).IsClockIn);
        }

        [Fact]
        public void HextoStringDecodesPairsAndGivesEmptyForOddInput()
        {
            Assert.Equal("AB", RestClient.HextoString("4142"));
            // An odd-length string such as "414" gives an empty string, not a partial decode.
            Assert.Equal("", RestClient.HextoString("414"));
            Assert.Equal("", RestClient.HextoString(""));
        }
    }
}
