using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using TORRELIN.Data.Interfaces;

namespace TORRELIN.Core
{
    public class LanguageTranslatorService : ILanguageTranslatorService
    {
        public static LanguageTranslatorService Instance { get; } = new LanguageTranslatorService();

        public string getAuthToken()
        {
            // A new token holder is built on every call, so its five-minute cache field never
            // carries a token from one request to the next and each call posts to the token
            // service again.
            AzureAuthToken source = new AzureAuthToken("YOUR_TRANSLATOR_SUBSCRIPTION_KEY".Trim());
            try
            {
                // HTTP failures from the token request are rethrown unchanged; any other failure
                // is reported to the logger and wrapped in a generic key message, which keeps the
                // original exception as its inner one.
                return source.GetAccessToken();
            }
            catch (HttpRequestException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex);
                throw new Exception("Translator Text API key may not be valid, please check", ex);
            }
        }

        public string DetectLanguage(string text)
        {
            // A fresh bearer token is fetched on every detection call, so each detection costs two
            // network round trips.
            string authToken = getAuthToken();
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(TORRELIN.Data.Helpers.Settings.Instance.TranslatorUrl + "Detect?text=" + HttpUtility.UrlEncode(text));
            httpWebRequest.Headers.Add("Authorization", authToken);
            using (WebResponse response = httpWebRequest.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    // The response body is an XML-serialized string, so it is read back through a
                    // string data contract rather than as raw text.
                    return (string)new DataContractSerializer(typeof(string)).ReadObject(stream);
                }
            }
        }

        public string Translate(string text, string detectedLanguage, string targetLanguage)
        {
            string authToken = getAuthToken();
            // Only the text is URL-encoded; the language codes are appended as given, so they must
            // already be safe in a query string.
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(TORRELIN.Data.Helpers.Settings.Instance.TranslatorUrl + "Translate?text=" + HttpUtility.UrlEncode(text) + "&from=" + detectedLanguage + "&to=" + targetLanguage);
            httpWebRequest.Headers.Add("Authorization", authToken);
            using (WebResponse response = httpWebRequest.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    return (string)new DataContractSerializer(typeof(string)).ReadObject(stream);
                }
            }
        }

        /// <summary>
        /// Class to get and store the access token value from the Microsoft Azure Cognitive Services
        /// https://docs.microsoft.com/en-us/azure/cognitive-services/translator/csharp-tutorial
        /// </summary>
        public class AzureAuthToken
        {
            private const string OcpApimSubscriptionKeyHeader = "Ocp-Apim-Subscription-Key";

            /// <summary>
            /// Gets the subscription key.
            /// </summary>
            /// <value>The subscription key.</value>
            public string SubscriptionKey { get; set; }

            /// <summary>
            /// Gets status code returned from the last GetAccessToken() call.
            /// </summary>
            public HttpStatusCode RequestStatusCode { get; private set; }

            /// <summary>
            /// The service URL, read from the stored TranslatorTokenUrl setting.
            /// </summary>
            private static Uri ServiceUrl => new Uri(TORRELIN.Data.Helpers.Settings.Instance.TranslatorTokenUrl);

            /// <summary>
            /// Storage of token until expiry.
            /// </summary>
            private string _storedTokenValue = string.Empty;

            /// <summary>
            /// Gets the token duration.
            /// </summary>
            private static readonly TimeSpan TokenCacheDuration = new TimeSpan(0, 5, 0);  // 5 Mins

            /// <summary>
            /// Storage of the time of the last token obtained
            /// </summary>
            private DateTime _storedTokenTime = DateTime.MinValue;

            /// <summary>
            /// Creates the token holder for the given subscription key.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">key;A subscription key is required</exception>
            public AzureAuthToken(string key)
            {
                // A null or empty key fails here, while a whitespace-only key is accepted and
                // later yields an empty token.
                if (string.IsNullOrEmpty(key))
                    throw new
                        ArgumentNullException(
                            "key", "A subscription key is required");

                this.SubscriptionKey = key;
                // Stays InternalServerError until a token request gets a response, so a network
                // failure leaves it unchanged.
                this.RequestStatusCode = HttpStatusCode.InternalServerError;
            }

            /// <summary>
            /// Gets the access token async from service
            /// </summary>
            /// <returns>Token value</returns>
            public async Task<string> GetAccessTokenAsync()
            {
                // A whitespace-only key returns an empty string without any request, and the
                // Authorization header then carries an empty value.
                if (string.IsNullOrWhiteSpace(this.SubscriptionKey)) return string.Empty;
                using (var client = new HttpClient())
                using (var request = new HttpRequestMessage())
                {
                    request.Method = HttpMethod.Post;
                    request.RequestUri = ServiceUrl;
                    request.Content = new StringContent(string.Empty);
                    request.Headers.TryAddWithoutValidation(OcpApimSubscriptionKeyHeader, this.SubscriptionKey);
                    // A request that exceeds two seconds is cancelled by HttpClient.
                    client.Timeout = TimeSpan.FromSeconds(2);

                    var response = await client.SendAsync(request);
                    // The status is recorded before the success check so callers can inspect it
                    // even when the call throws.
                    this.RequestStatusCode = response.StatusCode;
                    response.EnsureSuccessStatusCode();

                    var token = await response.Content.ReadAsStringAsync();
                    this._storedTokenTime = DateTime.Now;
                    // The stored value already includes the Bearer prefix, so it can be placed
                    // directly in an Authorization header.
                    this._storedTokenValue = "Bearer " + token;
                    return this._storedTokenValue;
                }
            }

            /// <summary>
            /// Gets the access token synchronously.
            /// </summary>
            /// <returns>Token value.</returns>
            /// <exception cref="Exception">
            /// Timeout obtaining access token.
            /// </exception>
            public string GetAccessToken()
            {
                string accessToken = null;

                // Running on the thread pool avoids resuming on a caller's synchronization
                // context, which could deadlock a blocking wait.
                Task task = Task.Run(async () =>
                {
                    accessToken = await GetAccessTokenAsync();
                });

                // Busy-waits with Thread.Yield until the task finishes, keeping the calling thread
                // occupied for up to the two-second timeout.
                while (!task.IsCompleted)
                {
                    Thread.Yield();
                }

                // A fault is rethrown as the exception inside the task's AggregateException, so an
                // HTTP error reaches the HttpRequestException handler in getAuthToken.
                if (task.IsFaulted)
                {
                    throw task.Exception.InnerException;
                }

                if (task.IsCanceled)
                {
                    throw new Exception("Timeout obtaining access token.");
                }

                return accessToken;
            }
        }
    }
}
