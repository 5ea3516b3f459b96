/*
 * Keeps one LiteDB database file, opened with a per-device password under the app data directory,
 * behind generic async methods that store each model type T in a collection named typeof(T).Name.
 * The connection lives in a static field, so every instance, the static Instance among them, reads
 * and writes the same database, and building an instance or calling InitializeInstance reopens it
 * for all of them. Most data methods open the database if that field is still null and run the
 * LiteDB call on a pool thread. On a LiteException or IOException they ask HandleLiteException to
 * reopen, roll back or Reset the file, then call themselves again, and what it cannot mend reaches
 * the caller. An InvalidCastException carrying the cast message raises FileCorrupted before it is
 * rethrown. CheckDatabase opens the file when needed and creates the app's collections,
 * ClearAllTables empties them, and GetAllTableInfo reports row counts for some of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TORRELIN.Data.Interfaces;
using LiteDB;
using System.IO;
using TORRELIN.Data.Models;
using System.Linq.Expressions;
using TORRELIN.Data.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;

namespace TORRELIN.Core
{
    /// <summary>
    /// Collection names come from the short type name, so renaming a model class points it at a
    /// new, empty collection, and two model classes with the same name in different namespaces
    /// share one collection.
    /// </summary>
    public class DBService : IDBService
    {

        #region Variables
        public ISettings SettingsService { get; set; }
        /// <summary>
        /// The file name that InitializeDB joins to FileSystem.AppDataDirectory; Reset also builds
        /// the name of the log file from it.
        /// </summary>
        public const string LiteFile = "216y8288f34a.db";
        /// <summary>
        /// This field is static, so every DBService object shares one open database. Creating a new
        /// instance, or calling InitializeDB, disposes the old connection and replaces it for every
        /// holder.
        /// </summary>
        static ILiteDatabase database;
        /// <summary>
        /// Static, so SetFileService on any instance replaces it for all. Inside this class the
        /// name File refers to this property, not System.IO.File, which is why Reset spells out
        /// System.IO.File.Delete.
        /// </summary>
        public static IFile File { get; set; }
        /// <summary>
        /// The static initializer builds this object while the property is still null, so that
        /// first constructor's InitializeDB returns at its Instance check and opens nothing. The
        /// static Instance therefore starts with IsInitialized false and no connection until
        /// CheckDatabase, a data method that finds the field null, or InitializeInstance opens one.
        /// </summary>
        public static DBService Instance { get; private set; } = new DBService();

        /// <summary>
        /// Raised with null EventArgs, so handlers must not read the args. Subscriptions belong to
        /// this instance, so handlers attached to an Instance later replaced by InitializeInstance
        /// stop hearing it.
        /// </summary>
        public event EventHandler FileCorrupted;
        #endregion
        /// <summary>
        /// Per instance, unlike the database. An instance whose InitializeDB returned early, such
        /// as the first static Instance, keeps the empty path, and Reset on it throws at
        /// File.Delete, which rejects an empty path, and only logs that after the database has been
        /// disposed.
        /// </summary>
        string litePath = "";
        /// <summary>
        /// Per instance, set true only at the end of a successful InitializeDB and set false by
        /// Dispose and Reset. Most data methods test the static field for null rather than this
        /// flag.
        /// </summary>
        public bool IsInitialized { get; set; }
        public void ClearSubscriptions()
        {
            try
            {
                // The null check comes first because calling GetInvocationList on a null event
                // would throw.
                if (FileCorrupted != null && FileCorrupted.GetInvocationList() != null)
                {
                    // GetInvocationList returns a new array, so removing handlers while looping
                    // over it is allowed. After the loop the event is null, and raising it does
                    // nothing until a handler subscribes again.
                    foreach (var action in FileCorrupted.GetInvocationList())
                    {
                        FileCorrupted -= (EventHandler)action;
                    }
                }
            }
            catch (Exception e)
            {
                LoggerService.Instance.TrackError(e);
            }
        }

        //Create and configure Bson for model conversions
        private void InitializeBson()
        {


            try
            {

                // Process-wide mapper setting: for every model mapped through BsonMapper.Global,
                // an empty string is stored as an empty string and not turned into null.
                BsonMapper.Global.EmptyStringToNull = false;

                // T is inferred as JToken from the deserialize lambda. A token is stored as its
                // JSON text in a string field and parsed back with JToken.Parse on read, so it
                // round-trips as text.
                BsonMapper.Global.RegisterType
                   (
                       serialize: (token) => new BsonValue(token.ToString()),
                       deserialize: (bson) => JToken.Parse(bson.AsString)
                   );


            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

            }


        }
        #region Constructor
        /// <summary>
        /// A Direct connection with no file name or password yet; InitializeDB fills in both before
        /// opening. As an instance field, each instance builds its own.
        /// </summary>
        ConnectionString connectionString = new ConnectionString() { Connection = ConnectionType.Direct };
        /// <summary>
        /// The password is the stored per-platform device id. When that id is empty, a fresh Guid
        /// is used and stored as that id, so the next launch opens the file with the same key. The
        /// early return on an empty key never runs after the Guid fallback, since Guid.ToString
        /// never returns an empty string.
        /// </summary>
        private void InitializeDB(ILiteDatabase liteDatabase = null)
        {


            try
            {

                // Instance is null only while the static initializer is constructing the first
                // instance, so only that run returns here.
                if (Instance == null)
                {
                    return;
                }

                string key = "";

                // Any platform other than iOS takes the AndroidDeviceId branch, not only Android.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (!string.IsNullOrEmpty(TORRELIN.Data.Helpers.Settings.Instance.IOSDeviceId))
                        key = TORRELIN.Data.Helpers.Settings.Instance.IOSDeviceId;
                    else
                        key = TORRELIN.Data.Helpers.Settings.Instance.IOSDeviceId = Guid.NewGuid().ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty(TORRELIN.Data.Helpers.Settings.Instance.AndroidDeviceId))
                        key = TORRELIN.Data.Helpers.Settings.Instance.AndroidDeviceId;
                    else
                        key = TORRELIN.Data.Helpers.Settings.Instance.AndroidDeviceId = Guid.NewGuid().ToString();
                }

                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                // The password is set before the file is opened. With an injected database the key
                // is still read or created and stored in settings, but it is not used to open
                // anything.
                connectionString.Password = key;

                string documentsPath = FileSystem.AppDataDirectory;
                litePath = Path.Combine(documentsPath, LiteFile);
                connectionString.Filename = litePath;
                // An injected database replaces opening the file, so the same setup can run
                // against a supplied ILiteDatabase. The file path and password are still computed
                // before this point. The connection it replaces is closed first, so that its file
                // handle does not stand in the way of the new one.
                database?.Dispose();
                if (liteDatabase == null)
                {
                    // If this throws, the field still holds the connection disposed just above and
                    // IsInitialized keeps its earlier value. A LiteException then goes on to
                    // Reset; anything else is only logged.
                    database = new LiteDatabase(connectionString);
                }
                else
                {
                    database = liteDatabase;
                }
                // BsonMapper.Global is static, so the mapping is registered for the whole process,
                // not for this connection, and each open registers it again.
                InitializeBson();


                // Operations wait up to three minutes for a lock before LiteDB gives up with an
                // error.
                database.Timeout = TimeSpan.FromMinutes(3);

                // Any early return above leaves the flag as it was.
                IsInitialized = true;

            }
            catch (LiteException e)
            {
                // A file that cannot be opened under this key, such as one written under another
                // device id, goes through the recovery for non-IO failures: Reset.
                LoggerService.Instance.TrackError(e);
                Reset();
            }
            catch (Exception e)
            {
                LoggerService.Instance.TrackError(e);
            }

        }

        public DBService()
        {
            InitializeDB();
        }

        /// <summary>
        /// The supplied database becomes the shared static connection for every instance, not only
        /// for this one.
        /// </summary>
        public DBService(ILiteDatabase liteDatabase)
        {
            InitializeDB(liteDatabase);
        }


        /// <summary>
        /// Replaces Instance with a new object whose constructor reopens the shared database. Code
        /// still holding the old Instance works against the new connection, but its FileCorrupted
        /// handlers and its IsInitialized flag do not carry over.
        /// </summary>
        public static void InitializeInstance()
        {
            Instance = new DBService();

        }
        /// <summary>
        /// Same as the parameterless form, but the given ILiteDatabase becomes the shared
        /// connection instead of the file being opened.
        /// </summary>
        public static void InitializeInstance(ILiteDatabase liteDatabase)
        {
            Instance = new DBService(liteDatabase);

        }
        public void SetFileService(IFile fileService)
        {
            File = fileService;
        }
        #endregion

        #region Delete and Reset DB
        public void Dispose()
        {
            // Closes the shared connection for every instance. The field keeps pointing at the
            // closed object, so data methods that reopen only on null will not reopen it;
            // CheckDatabase on this instance will, since the flag is now false. The database must
            // already be open, as there is no null check here.
            database.Dispose();
            IsInitialized = false;
        }
        /// <summary>
        /// Disposes the database, deletes the database file and its log file beside it, and
        /// reopens a new empty one. All
        /// stored records are lost. Any failure is only logged, so after a failed delete the
        /// service may hold a disposed database, and IsInitialized is then false.
        /// </summary>
        public void Reset()
        {
            try
            {
                database?.Dispose();
                IsInitialized = false;

                // File.Delete does nothing when the file is missing, so a database file that was
                // never written, or an absent log file, does not stop the reset.
                System.IO.File.Delete(litePath);
                // The log file sits beside the data file with -log before the extension: for
                // data.db it is data-log.db.
                System.IO.File.Delete(Path.Combine(Path.GetDirectoryName(litePath), Path.GetFileNameWithoutExtension(litePath) + "-log" + Path.GetExtension(litePath)));
                // InitializeDB already runs InitializeBson and sets IsInitialized when it
                // succeeds. The line after it repeats that work.
                InitializeDB();
                InitializeBson();

            }
            catch (Exception ex)
            {

                LoggerService.Instance.TrackError(ex);
            }
        }
        #endregion


        #region All Generic Methods
        /// <summary>
        /// Returns the number of new documents only, because LiteDB's Upsert counts inserts, not
        /// replacements: a list of 3 in which 1 id already exists gives 2. The database must
        /// already be open, since this method does not call InitializeDB.
        /// </summary>
        public async Task<int> InsertAllLiteDB<T>(List<T> data, bool IgnoreExceptions = false)
        {

            try
            {
                string collectName = typeof(T).Name;
                int count = 0;
                await Task.Run(() =>
                {

                    // Without IgnoreExceptions the whole list goes to LiteDB in a single Upsert
                    // call, so one bad item fails the call and reaches the outer catches and their
                    // retry.
                    if (!IgnoreExceptions)
                    {
                        var col = database.GetCollection<T>(collectName);
                        count = col.Upsert(data);
                        return;
                    }
                    var collection = database.GetCollection<T>(collectName);
                    // The tolerant path upserts items one at a time over a copy of the list. A
                    // LiteException on one item, such as a duplicate on a unique index, is logged
                    // and skipped while the rest continue, but other exception types end the loop
                    // and reach the outer catches.
                    foreach (var item in data.ToList())
                    {
                        try
                        {
                            // Upsert returns false when it replaced an existing document, so count
                            // here also counts only new inserts.
                            if (collection.Upsert(item))
                            {
                                count++;
                            }
                        }
                        catch (LiteException e)
                        {
                            LoggerService.Instance.TrackError(e);
                        }
                    }
                });
                return count;
            }
            catch (LiteException liteException)
            {
                // A LiteException or IOException that recovery mends leads to a retry; one it
                // cannot mend is thrown back by HandleLiteException. The retry hands on
                // IgnoreExceptions, so a batch keeps the tolerance it asked for.
                LoggerService.Instance.TrackError(liteException);

                await HandleLiteException(liteException);
                return await InsertAllLiteDB(data, IgnoreExceptions);
            }
            catch (IOException ioException)
            {
                LoggerService.Instance.TrackError(ioException);
                await HandleLiteException(ioException);
                return await InsertAllLiteDB(data, IgnoreExceptions);
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                // Lower-casing makes the match ignore case. Only this message raises
                // FileCorrupted, and the exception is rethrown either way; the other data methods
                // repeat this check.
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                // Rethrown with throw ex, so the stack trace the caller sees starts at this line.
                throw ex;
            }
        }
        /// <summary>
        /// Returns true only when a new document was inserted; an existing id is replaced and gives
        /// false. Unlike InsertAllLiteDB, its recovery catches do not log before handling.
        /// </summary>
        public async Task<bool> InsertLite<T>(T data)
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                string collectName = typeof(T).Name;
                bool output = false;
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    output = col.Upsert(data);
                });
                return output;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await InsertLite(data);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await InsertLite(data);
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }
        public async Task<bool> UpdateLite<T>(T data)
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                string collectName = typeof(T).Name;
                // The same upsert as InsertLite, but run on the caller's thread, so without an
                // exception the returned task is already complete. The result is false in the
                // usual case of replacing an existing document and true when the id was new.
                return database.GetCollection<T>(collectName).Upsert(data);
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await UpdateLite(data);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await UpdateLite(data);
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }
        public async Task<T> GetById<T>(object key) where T : new()
        {

            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                string collectName = typeof(T).Name;
                T data = new T();
                // The key is wrapped as a BsonValue, so its type must match the type of the stored
                // id: an int key does not find a document whose id was stored as a string.
                var id = new BsonValue(key);
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    // This overwrites the new T() from above. FindById yields default, which is
                    // null for a class, when no document has this id, so callers get null, not an
                    // empty object.
                    data = col.FindById(id);
                });
                return data;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await GetById<T>(key);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await GetById<T>(key);
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }
        /// <summary>
        /// Loads the whole collection into memory; an empty or absent collection gives an empty
        /// list.
        /// </summary>
        public async Task<List<T>> GetAllLite<T>() where T : new()
        {

            try
            {
                if (database == null)
                {
                    InitializeDB();
                }


                string collectName = typeof(T).Name;
                List<T> data = new List<T>();
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    data = col.FindAll().ToList();
                });
                return data;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await GetAllLite<T>();
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await GetAllLite<T>();
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }

        public async Task<bool> ItemsExist<T>(Expression<Func<T, bool>> filter = null) where T : new()
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                string collectName = typeof(T).Name;

                List<T> data = new List<T>();
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    // This loads every match just to test for any, so the cost grows with the
                    // number of matching records. A null filter matches any row. Unlike the other
                    // methods, there is no retry or recovery here.
                    data = (filter == null ? col.FindAll() : col.Find(filter, 0, int.MaxValue)).ToList();
                });
                return data.Count > 0;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                throw ex;
            }
        }

        public async Task<T> GetLiteByFilter<T>(Expression<Func<T, bool>> filter) where T : new()
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }

                string collectName = typeof(T).Name;
                T data = default(T);
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    // First throws InvalidOperationException when nothing matches. That is not a
                    // LiteException, so it is logged and rethrown to the caller, not retried;
                    // callers that must not throw on no match can test with ItemsExist first.
                    data = col.Find(filter, 0, int.MaxValue).First();
                });
                return data;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await GetLiteByFilter(filter);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await GetLiteByFilter(filter);
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }
        /// <summary>
        /// C# binds the call GetAllLite&lt;T&gt;() below to the parameterless overload, which needs
        /// no default argument, so a null filter does not loop back into this method.
        /// </summary>
        public async Task<List<T>> GetAllLite<T>(Expression<Func<T, bool>> filter = null) where T : new()
        {

            try
            {
                if (database == null)
                {
                    InitializeDB();
                }


                string collectName = typeof(T).Name;

                if (filter == null)
                {
                    return await GetAllLite<T>();
                }
                List<T> data = new List<T>();
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    data = col.Find(filter, 0, int.MaxValue).ToList();
                });
                return data;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await GetAllLite(filter);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await GetAllLite(filter);
            }
            catch (InvalidCastException icException)
            {
                LoggerService.Instance.TrackError(icException);
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns true whenever the check completes, whether or not the collection already
        /// existed. With IgnoreException an error returns false instead of throwing, and there is
        /// no retry or recovery.
        /// </summary>
        public async Task<bool> CreateLiteTable<T>(bool IgnoreException = false) where T : new()
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                bool output = false;
                await Task.Run(() =>
                {
                    if (!database.CollectionExists(typeof(T).Name))
                    {
                        database.GetCollection<T>(typeof(T).Name);
                    }
                    output = true;
                });

                return output;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                if (IgnoreException)
                {
                    return false;
                }
                throw ex;
            }
        }
        public async Task<bool> DeleteById<T>(object key) where T : new()
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                string collectName = typeof(T).Name;
                var id = new BsonValue(key);
                bool output = true;
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(collectName);
                    // Delete returns false when no document has this id, so false means nothing
                    // was removed, not that an error occurred.
                    output = col.Delete(id);
                });
                return output;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await DeleteById<T>(key);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await DeleteById<T>(key);
            }
            catch (InvalidCastException icException)
            {
                if (icException.Message.ToLower().Contains("specified cast is not valid"))
                {
                    FileCorrupted?.Invoke(this, null);
                }
                throw icException;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }
        public async Task<bool> DeleteAllLite<T>() where T : new()
        {
            try
            {
                if (database == null)
                {
                    InitializeDB();
                }
                bool output = false;
                string collectName = typeof(T).Name;
                await Task.Run(() =>
                {
                    // Drop and recreate is faster than deleting rows one by one, but it also
                    // removes any indexes on the collection. The result is true when the
                    // collection was dropped.
                    output = database.DropCollection(collectName);
                    if (!database.CollectionExists(collectName))
                    {
                        database.GetCollection<T>(collectName);
                    }
                });
                return output;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await DeleteAllLite<T>();
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await DeleteAllLite<T>();
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

                throw ex;
            }
        }
        public async Task<bool> DeleteAllLite<T>(Expression<Func<T, bool>> filter = null) where T : new()
        {
            try
            {
                string collectName = typeof(T).Name;

                if (filter == null)
                {
                    // A null filter falls back to dropping the whole collection, not deleting
                    // nothing, and the result is true when it was dropped. With a filter, the
                    // result is true only when at least one row was deleted.
                    return await DeleteAllLite<T>();
                }
                bool output = false;
                await Task.Run(() =>
                {
                    var col = database.GetCollection<T>(typeof(T).Name);
                    // DeleteMany returns how many documents matched and were removed. A count of 0
                    // leaves output false, which covers both no match and an absent collection.
                    var outCount = col.DeleteMany(filter);
                    if (outCount > 0)
                    {
                        output = true;
                    }
                });
                return output;
            }
            catch (LiteException liteException)
            {
                await HandleLiteException(liteException);
                return await DeleteAllLite(filter);
            }
            catch (IOException ioException)
            {
                await HandleLiteException(ioException);
                return await DeleteAllLite(filter);
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Adds a unique index on UniqueId to the collection of a type named AttachmentModel, so a
        /// second document with the same UniqueId is rejected with a LiteException. For every other
        /// type the collection is returned unchanged.
        /// </summary>
        LiteCollection<T> ProcessCollection<T>(LiteCollection<T> collection) where T : new()
        {
            //Write all logics to create indexes here.
            if (typeof(T).Name == "AttachmentModel")
                collection.EnsureIndex("UniqueId", true);
            return collection;
        }

        //Create all app tables
        public async Task CreateAppTables()
        {
            try
            {
                // Each call passes IgnoreException: true, so a failing type is logged inside
                // CreateLiteTable and the types after it are still tried; the outer catch sees
                // only what escapes those calls.
                await CreateLiteTable<NotifyPayload>(IgnoreException: true);
                await CreateLiteTable<LoginReturnModel>(IgnoreException: true);
                await CreateLiteTable<ScheduledVisit>(IgnoreException: true);
                await CreateLiteTable<VisitConfigurationModel>(IgnoreException: true);
                await CreateLiteTable<CurrentVisitModel>(IgnoreException: true);
                await CreateLiteTable<ScreenModel>(IgnoreException: true);
                await CreateLiteTable<MediaModel>(IgnoreException: true);
                await CreateLiteTable<Visits>(IgnoreException: true);
                await CreateLiteTable<UnscheduledVisit>(IgnoreException: true);
                await CreateLiteTable<PatientNotInListVisit>(IgnoreException: true);
                await CreateLiteTable<VisitCaregiverAwakeDetail>(IgnoreException: true);
                await CreateLiteTable<TimeZoneInfoModel>(IgnoreException: true);
                await CreateLiteTable<SignUpModel>(IgnoreException: true);
                await CreateLiteTable<POCtask>(IgnoreException: true);
                await CreateLiteTable<Othertask>(IgnoreException: true);
                await CreateLiteTable<Consumer>(IgnoreException: true);
                await CreateLiteTable<PatientBasicInfo>(IgnoreException: true);
                await CreateLiteTable<VBCTasksDetail>(IgnoreException: true);
                await CreateLiteTable<ChatDisplayModel>(IgnoreException: true);
                await CreateLiteTable<Topic>(IgnoreException: true);
                await CreateLiteTable<SecureSettingsModel>(IgnoreException: true);
                await CreateLiteTable<PatientsDataModel>(IgnoreException: true);
                await CreateLiteTable<VisitModel>(IgnoreException: true);
                await CreateLiteTable<ServiceCodesModel>(IgnoreException: true);
                await CreateLiteTable<Reason>(IgnoreException: true);
                await CreateLiteTable<SignatureLocalUploadModel>(IgnoreException: true);
                await CreateLiteTable<ServiceDeliveryLocations>(IgnoreException:true);
                await CreateLiteTable<RootCheckModel>(IgnoreException: true);
                await CreateLiteTable<POCReturnModel>(IgnoreException: true);
                await CreateLiteTable<OfflineSyncModel>(IgnoreException:true);
                await CreateLiteTable<Medication>(IgnoreException: true);
                await CreateLiteTable<OfflineNotesModel>(IgnoreException: true);
                await CreateLiteTable<EditProfileModel>(IgnoreException: true);

            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Every call here uses the unfiltered drop, so the tables are emptied and recreated one by
        /// one. An exception stops the sequence partway and leaves the remaining tables untouched.
        /// </summary>
        public async Task ClearAllTables()
        {
            try
            {

                // The same 33 types as CreateAppTables, with MediaModel later in the order. A type
                // added to one list and not the other is created but never cleared, or cleared but
                // never created.
                await DeleteAllLite<NotifyPayload>();
                await DeleteAllLite<LoginReturnModel>();
                await DeleteAllLite<ScheduledVisit>();
                await DeleteAllLite<VisitConfigurationModel>();
                await DeleteAllLite<CurrentVisitModel>();
                await DeleteAllLite<ScreenModel>();
                await DeleteAllLite<Visits>();
                await DeleteAllLite<UnscheduledVisit>();
                await DeleteAllLite<PatientNotInListVisit>();
                await DeleteAllLite<MediaModel>();
                await DeleteAllLite<VisitCaregiverAwakeDetail>();
                await DeleteAllLite<TimeZoneInfoModel>();
                await DeleteAllLite<SignUpModel>();
                await DeleteAllLite<POCtask>();
                await DeleteAllLite<Othertask>();
                await DeleteAllLite<Consumer>();
                await DeleteAllLite<PatientBasicInfo>();
                await DeleteAllLite<VBCTasksDetail>();
                await DeleteAllLite<ChatDisplayModel>();
                await DeleteAllLite<Topic>();
                await DeleteAllLite<SecureSettingsModel>();
                await DeleteAllLite<PatientsDataModel>();
                await DeleteAllLite<VisitModel>();
                await DeleteAllLite<ServiceCodesModel>();
                await DeleteAllLite<Reason>();
                await DeleteAllLite<SignatureLocalUploadModel>();
                await DeleteAllLite<ServiceDeliveryLocations>();
                await DeleteAllLite<RootCheckModel>();
                await DeleteAllLite<POCReturnModel>();
                await DeleteAllLite<OfflineSyncModel>();
                await DeleteAllLite<Medication>();
                await DeleteAllLite<OfflineNotesModel>();
                await DeleteAllLite<EditProfileModel>();

            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// Returns 0 both for a table that does not exist and on any error, so the result alone
        /// cannot tell an empty table from a failure.
        /// </summary>
        public async Task<int> GetTableCount<T>() where T : new()
        {
            {
                // Does not open the database, so a null field throws inside this try and yields 0.
                // The count is an int here, while GetTableInfo uses LongCount.
                try
                {
                    string tableName = typeof(T).Name;
                    int count = 0;
                    await Task.Run(() =>
                    {
                        if (database.CollectionExists(tableName))
                        {
                            var collection = database.GetCollection<T>(tableName);
                            count = collection.Count();
                        }
                    });
                    return count;
                }
                catch (Exception ex)
                {
                    LoggerService.Instance.TrackError(ex);
                    return 0;
                }
            }
        }
        /// <summary>
        /// Always returns an entry carrying the table name; an absent collection or an error leaves
        /// TableCount at 0.
        /// </summary>
        async Task<TableInfo> GetTableInfo<T>() where T : new()
        {
            TableInfo info = new TableInfo();
            string tableName = typeof(T).Name;
            long count = 0;
            try
            {
                await Task.Run(() =>
                {
                    if (database.CollectionExists(tableName))
                    {
                        var collection = database.GetCollection<T>(tableName);
                        count = collection.LongCount();
                    }
                });
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);

            }
            info.TableName = tableName;
            info.TableCount = count;
            return info;
        }
        public async Task<List<TableInfo>> GetAllTableInfo()
        {
            List<TableInfo> tableInfoList = new List<TableInfo>();
            try
            {
                // Covers 17 types. The list includes NotesModel, which CreateAppTables does not
                // create, and leaves out many types that it does.
                tableInfoList.Add(await GetTableInfo<NotesModel>());
                tableInfoList.Add(await GetTableInfo<NotifyPayload>());
                tableInfoList.Add(await GetTableInfo<LoginReturnModel>());
                tableInfoList.Add(await GetTableInfo<ScheduledVisit>());
                tableInfoList.Add(await GetTableInfo<VisitConfigurationModel>());
                tableInfoList.Add(await GetTableInfo<CurrentVisitModel>());
                tableInfoList.Add(await GetTableInfo<ScreenModel>());
                tableInfoList.Add(await GetTableInfo<MediaModel>());
                tableInfoList.Add(await GetTableInfo<Visits>());
                tableInfoList.Add(await GetTableInfo<UnscheduledVisit>());
                tableInfoList.Add(await GetTableInfo<PatientNotInListVisit>());
                tableInfoList.Add(await GetTableInfo<VisitCaregiverAwakeDetail>());
                tableInfoList.Add(await GetTableInfo<TimeZoneInfoModel>());
                tableInfoList.Add(await GetTableInfo<POCtask>());
                tableInfoList.Add(await GetTableInfo<Consumer>());
                tableInfoList.Add(await GetTableInfo<PatientBasicInfo>());
                tableInfoList.Add(await GetTableInfo<VBCTasksDetail>());
                // OrderByDescending is a stable sort, so tables with equal counts keep the order
                // above: with NotifyPayload at 5 rows and NotesModel and ScheduledVisit both
                // empty, NotifyPayload comes first, then NotesModel, then ScheduledVisit.
                tableInfoList = tableInfoList.OrderByDescending(w => w.TableCount).ToList();
            }

            catch (Exception ex)
            {
                // GetTableInfo catches its own errors, so little reaches here; if something does,
                // the list built so far is returned unsorted.
                LoggerService.Instance.TrackError(ex);
            }
            return tableInfoList;
        }
        /// <summary>
        /// Recovery step shared by the data methods, chosen by matching lower-cased exception
        /// message text. A "did not terminate properly" or "locked for more than" message reopens
        /// the database on the same file, so stored rows are kept. An open-transaction
        /// LiteException rolls back and waits 100 ms. An IOException with code 25 or a sharing
        /// violation, a subclass of IOException, and a LiteException that finds the file itself
        /// invalid call Reset, which deletes the file and all stored data. Anything else, such as
        /// a duplicate key, is thrown back to the caller, since its retry would only fail the same
        /// way.
        /// </summary>
        private async Task HandleLiteException(Exception lex)
        {
            try
            {
                // Every phrase tested below is written in lower case, to match this lower-cased
                // text.
                string message = lex.Message.ToLower();
                // This check and the next one run for any exception type, not only LiteException.
                // They reopen the same file through InitializeDB, which disposes the stuck
                // connection first.
                if (message.Contains("your datafile did not terminate properly during the writing process. reopen the file"))
                {
                    //Database not closed properly, Exception occured inside a transaction
                    InitializeDB();
                    return;
                }
                if (message.Contains("timeout. database is locked for more than"))
                {
                    // LiteDB is stuck
                    InitializeDB();
                    return;
                }
                // An exact type test, so a subclass of LiteException skips this branch. The
                // rollback acts on the shared connection before the caller retries.
                if (lex.GetType() == typeof(LiteException) && message.Contains("current thread already contains an open transaction"))
                {
                    database.Rollback();
                    await Task.Delay(100);
                    return;
                }
                // GetType equality, not is, so only a plain IOException reaches these message
                // checks, and a plain IOException with any other message falls past this block and
                // is thrown back. FileNotFoundException, for one, is not equal to
                // typeof(IOException), so it goes to the else-if instead.
                if (lex.GetType() == typeof(IOException))
                {
                    if (message.Contains("win32 io returned 25") || message.Contains("sharing violation on path"))
                    {
                        Reset();
                        await Task.Delay(50);
                        return;
                    }
                }
                else if (!(lex is LiteException liteException) || liteException.ErrorCode == LiteException.INVALID_DATABASE || liteException.ErrorCode == LiteException.INVALID_DATAFILE_STATE)
                {
                    // The file itself can't be read, so it is made anew.
                    Reset();
                    await Task.Delay(50);
                    return;
                }
            }
            catch (Exception e)
            {
                // If recovery itself throws, that error is logged and the original exception is
                // still thrown below.
                LoggerService.Instance.TrackError(e);
            }
            // Reached only when no branch returned. The caller's sibling catch clauses do not
            // catch an exception thrown from inside a catch block, so it leaves the data method,
            // with its stack trace restarted here.
            throw lex;
        }

        public async Task CheckDatabase()
        {
            // The flag is per instance, so on the first static Instance, which starts unopened,
            // this is what opens the file; the table creation after it runs on every call.
            if (!IsInitialized)
                InitializeDB();
            await CreateAppTables();
        }
    }
}
