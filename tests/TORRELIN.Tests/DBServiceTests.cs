/*
 * Tests the LiteDB-backed DBService singleton against its database file in the app data folder,
 * whose password the tests tie to the current platform's device id. Each test first calls
 * Phone.OpenDatabase. Tests that change the device id or the platform set them back and call Reset
 * at the end, so that later tests open the usual database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LiteDB;
using Stubs;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TORRELIN.Tests
{
    public class DBServiceTests
    {
        /// <summary>
        /// Each row gets a fresh Guid key, so rows never collide on Id.
        /// </summary>
        static MediaModel Media(string visitId, string fileName, bool isUploaded = false)
        {
            return new MediaModel { Id = Guid.NewGuid(), VisitId = visitId, FileName = fileName, IsUploaded = isUploaded };
        }

        [Fact]
        public async Task StoresReadsCountsAndDeletesRows()
        {
            await Phone.OpenDatabase();
            var db = DBService.Instance;
            // Closing and then calling CheckDatabase relies on CheckDatabase opening the database
            // again.
            db.Dispose();
            await db.CheckDatabase();
            await db.DeleteAllLite<MediaModel>();
            var rows = new List<MediaModel> { Media("v1", "a.png", true), Media("v1", "b.png"), Media("v1", "c.txt") };

            // InsertAllLiteDB is expected to return the number of rows inserted, 3 here.
            Assert.Equal(3, await db.InsertAllLiteDB(rows));
            Assert.True(await db.InsertLite(Media("v2", "d.wav")));
            // After this update two rows are uploaded, a.png and b.png, which is the 2 the
            // IsUploaded filter below must find.
            rows[1].IsUploaded = true;
            await db.UpdateLite(rows[1]);

            Assert.Equal("c.txt", (await db.GetById<MediaModel>(rows[2].Id)).FileName);
            Assert.Equal(rows[0].Id, (await db.GetLiteByFilter<MediaModel>(m => m.FileName == "a.png")).Id);
            Assert.Equal(2, (await db.GetAllLite<MediaModel>(m => m.IsUploaded)).Count);
            // Four rows: the three of v1 plus d.wav of v2.
            Assert.Equal(4, (await db.GetAllLite<MediaModel>()).Count);
            Assert.Equal(4, await db.GetTableCount<MediaModel>());
            Assert.True(await db.ItemsExist<MediaModel>());
            Assert.False(await db.ItemsExist<MediaModel>(m => m.VisitId == "v3"));

            Assert.True(await db.DeleteById<MediaModel>(rows[0].Id));
            Assert.Null(await db.GetById<MediaModel>(rows[0].Id));
            // a.png is already gone, so deleting v1 removes b.png and c.txt and leaves only d.wav,
            // a count of 1.
            Assert.True(await db.DeleteAllLite<MediaModel>(m => m.VisitId == "v1"));
            Assert.Equal(1, await db.GetTableCount<MediaModel>());

            // The test expects MediaModel as the first entry, holding the one remaining row.
            var info = await db.GetAllTableInfo();
            Assert.Equal("MediaModel", info[0].TableName);
            Assert.Equal(1, info[0].TableCount);

            Assert.True(await db.DeleteAllLite<MediaModel>());
            Assert.False(await db.ItemsExist<MediaModel>());
        }

        [Fact]
        public async Task AReopenedDatabaseKeepsItsRowsUnderTheSameDeviceIdOrWithNone()
        {
            await Phone.OpenDatabase();
            var row = Media("v1", "kept.png");
            await DBService.Instance.InsertLite(row);

            DBService.Instance.Dispose();
            // Reopening after Dispose must read back the row inserted before, so the file and its
            // password persist.
            DBService.InitializeInstance();

            Assert.Equal("kept.png", (await DBService.Instance.GetById<MediaModel>(row.Id)).FileName);

            // With an empty device id, the row is stored again and must survive a reopen too; the
            // ?. turns a missing row into a failed Equal rather than a NullReferenceException.
            Settings.Instance.AndroidDeviceId = "";
            DBService.Instance.Reset();
            await DBService.Instance.InsertLite(row);
            DBService.Instance.Dispose();
            DBService.InitializeInstance();

            Assert.Equal("kept.png", (await DBService.Instance.GetById<MediaModel>(row.Id))?.FileName);
            // Restores the usual device id and resets, so tests after this one open the database
            // as before.
            Settings.Instance.AndroidDeviceId = Phone.DeviceId;
            DBService.Instance.Reset();
        }

        [Fact]
        public async Task ADuplicateKeyFailsTheInsertAndKeepsTheStoredRows()
        {
            await Phone.OpenDatabase();
            await DBService.Instance.DeleteAllLite<MediaModel>();
            var row = Media("v1", "kept.png");
            await DBService.Instance.InsertLite(row);
            DBService.Instance.Dispose();
            // Opens the file directly under the same password, adds a unique index on FileName,
            // then hands this open database to the service, so a second kept.png breaks the index.
            var file = new LiteDatabase(new ConnectionString { Filename = Path.Combine(FileSystem.AppDataDirectory, DBService.LiteFile), Password = Phone.DeviceId });
            file.GetCollection<MediaModel>("MediaModel").EnsureIndex(m => m.FileName, true);
            DBService.InitializeInstance(file);

            // The insert must throw LiteException and leave the earlier row readable.
            await Assert.ThrowsAsync<LiteException>(() => DBService.Instance.InsertLite(Media("v1", "kept.png")));

            Assert.Equal("kept.png", (await DBService.Instance.GetById<MediaModel>(row.Id))?.FileName);
            await DBService.Instance.DeleteAllLite<MediaModel>();
        }

        [Fact]
        public async Task UnderAnotherDeviceIdTheDatabaseIsResetWithoutThrowing()
        {
            await Phone.OpenDatabase();
            await DBService.Instance.InsertLite(Media("v1", "lost.png"));

            // The app closes without Dispose, which leaves the log file beside the database.
            string path = Path.Combine(FileSystem.AppDataDirectory, DBService.LiteFile);
            string log = Path.ChangeExtension(path, null) + "-log.db";
            // Copying the database and its log while still open, then putting the copies back
            // after Dispose, leaves the files as an app would that never closed them.
            System.IO.File.Copy(path, path + ".copy", true);
            System.IO.File.Copy(log, log + ".copy", true);
            DBService.Instance.Dispose();
            System.IO.File.Move(path + ".copy", path, true);
            System.IO.File.Move(log + ".copy", log, true);
            // Reopening under a device id that does not match the file's password is expected to
            // give an empty, usable database rather than an exception.
            Settings.Instance.AndroidDeviceId = "another-device";
            DBService.InitializeInstance();

            Assert.Empty(await DBService.Instance.GetAllLite<MediaModel>());
            await DBService.Instance.InsertLite(Media("v1", "new.png"));
            Assert.Equal("new.png", (await DBService.Instance.GetAllLite<MediaModel>()).Single().FileName);
            Settings.Instance.AndroidDeviceId = Phone.DeviceId;
            DBService.Instance.Reset();
        }

        [Fact]
        public async Task OnIOSThePasswordIsTheIOSDeviceId()
        {
            await Phone.OpenDatabase();
            // Swapping the platform services makes Device.RuntimePlatform iOS; the test expects
            // the file written after Reset to open with the iOS device id as its password.
            Device.PlatformServices = new PlatformServices(Device.iOS);
            Settings.Instance.IOSDeviceId = "test-ios-device";
            DBService.Instance.Reset();
            var row = Media("v1", "ios.png");
            await DBService.Instance.InsertLite(row);
            DBService.Instance.Dispose();

            string path = Path.Combine(FileSystem.AppDataDirectory, DBService.LiteFile);
            // Opening the file with LiteDB itself checks the password outside the service.
            using (var file = new LiteDatabase(new ConnectionString { Filename = path, Password = "test-ios-device" }))
            {
                Assert.Equal("ios.png", file.GetCollection<MediaModel>("MediaModel").FindById(row.Id).FileName);
            }

            Device.PlatformServices = new PlatformServices(Device.Android);
            DBService.Instance.Reset();
        }

        [Fact]
        public async Task ClearAllTablesEmptiesTheAppTables()
        {
            await Phone.OpenDatabase();
            var db = DBService.Instance;
            await db.InsertLite(Media("v1", "a.png"));
            // An Othertask row puts a second table in the database, so ClearAllTables is checked
            // across more than one collection.
            await db.InsertLite(new Othertask());

            await db.ClearAllTables();

            Assert.Equal(0, await db.GetTableCount<MediaModel>());
            Assert.Equal(0, await db.GetTableCount<Othertask>());
        }
    }
}
