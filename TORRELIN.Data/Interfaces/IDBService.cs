/*
 * Declares the local database contract. It covers creating and clearing tables, generic Lite
 * insert, update, read and delete by key or by expression filter, and table info and counts. It
 * also has Dispose, Reset, CheckDatabase, ClearSubscriptions and a FileCorrupted event.
 */
using TORRELIN.Data.Models;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace TORRELIN.Data.Interfaces
{
    public interface IDBService
    {
        /// <summary>
        /// Dispose is a plain member here rather than IDisposable, so a using statement cannot take
        /// an IDBService and callers must call it directly.
        /// </summary>
        void Dispose();

        event EventHandler FileCorrupted;
        bool IsInitialized { get; set; }

        Task CreateAppTables();

        Task ClearAllTables();

        #region LiteDB

        Task<bool> InsertLite<T>(T data);

        Task<bool> UpdateLite<T>(T data);

        Task<int> InsertAllLiteDB<T>(List<T> data, bool IgnoreExceptions = false);

        /// <summary>
        /// The read and delete methods require T to have a public parameterless constructor, while
        /// the insert and update methods above carry no such constraint.
        /// </summary>
        Task<T> GetById<T>(object key) where T : new();

        Task<T> GetLiteByFilter<T>(Expression<Func<T, bool>> filter) where T : new();

        Task<List<T>> GetAllLite<T>() where T : new();

        /// <summary>
        /// A call to GetAllLite&lt;T&gt;() with no argument binds to the overload above, because C#
        /// prefers the candidate that needs no default filled in. This overload is reached only
        /// when a filter, even null, is passed.
        /// </summary>
        Task<List<T>> GetAllLite<T>(Expression<Func<T, bool>> filter = null) where T : new();

        Task<bool> DeleteAllLite<T>() where T : new();

        /// <summary>
        /// The same overload rule applies here: DeleteAllLite&lt;T&gt;() picks the parameterless
        /// overload.
        /// </summary>
        Task<bool> DeleteAllLite<T>(Expression<Func<T, bool>> filter = null) where T : new();

        Task<List<TableInfo>> GetAllTableInfo();

        Task<int> GetTableCount<T>() where T : new();

        Task<bool> DeleteById<T>(object key) where T : new();

        #endregion
        void ClearSubscriptions();

        Task CheckDatabase();

        void Reset();

        Task<bool> ItemsExist<T>(Expression<Func<T, bool>> filter = null) where T : new();
    }
}
