/*
 * Declares a generic HTTP client. The GET, POST, PUT and DELETE variants each return Task<T> with
 * T chosen by the caller, and UpdateServerKey takes a key string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORRELIN.Data.Interfaces
{
    public interface IRestClient
    {
        Task<T> GetAsync<T>(string url, bool useAuthToken = true);
        Task<T> GetWithPayloadAsync<T>(string url, object payload, bool useAuthToken = true,
            bool IncludeZumo = false, bool longRequest = false);

        Task<T> PostAsync<T>(string url, object payload, bool useAuthToken = true, bool longRequest = false, bool isAWSUpload = false);
        /// <summary>
        /// The two PostAsync overloads differ by the header dictionary in third place, so
        /// PostAsync(url, payload, true) binds to the overload above, since a bool is not a
        /// Dictionary.
        /// </summary>
        Task<T> PostAsync<T>(string url, object payload, Dictionary<string, string> header,
            bool useAuthToken = true, bool longRequest = false, bool isAWSUpload = false);
        Task<T> WEPostAsync<T>(string url, object payload, bool useAuthToken = true,
            bool IncludeZumo = false, bool longRequest = false);
        /// <summary>
        /// visitId defaults to an empty string, not null, and isClockIn defaults to false.
        /// </summary>
        Task<T> PutAsync<T>(string url, object payload, bool useAuthToken = true, bool isAwsFlow = false, bool isClockIn = false, string visitId = "");
        /// <summary>
        /// Unlike every other method here, useAuthToken defaults to false, so callers must pass
        /// true to get the token.
        /// </summary>
        Task<T> PutAsyncS3Bucket<T>(string url, object payload, bool useAuthToken = false, bool isAwsFlow = false);
        Task<T> PutAsyncWithoutReturnContent<T>(string url, object payload, bool useAuthToken = true);
        Task<T> DeleteAsync<T>(string url, bool useAuthToken = true);

        void UpdateServerKey(string key);
    }
}
