/*
 * Sends HTTP requests to absolute URLs through a new HttpClient for each call, checks the status,
 * and returns the reply body as a string or as a deserialized JSON object, throwing
 * RestClientException for statuses outside 200–399. When the live API setting is on, the GET, POST
 * and DELETE paths and the logging PutAsync first read the stored SecureSettingsModel rows. They
 * decode the first row's hex token with HextoString and keep it in the shared authToken field,
 * which ProcessRequest sends as a Bearer header. ProcessRequest also turns a request into a
 * multipart zip upload when the async-local awsFlow flag has been set just before it, and clears
 * the flag afterwards. Once UpdateServerKey sets a key, every handler pins the server by public
 * key, and failures are logged through LoggerService before being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Interfaces;
using TORRELIN.Data.Models;
namespace TORRELIN.Core
{
    public sealed class RestClient : IRestClient
    {

        /// <summary>
        /// One shared instance, so authToken, errorModel and serverKey are shared by every caller
        /// that goes through it.
        /// </summary>
        public static RestClient Instance { get; } = new RestClient();
        /// <summary>
        /// Starts empty, so no Authorization header is sent until some call has decoded a non-empty
        /// token; afterwards it is only ever replaced, never cleared.
        /// </summary>
        private String authToken = "";
        /// <summary>
        /// A value set inside an async method flows into that method's later awaits and into the
        /// ProcessRequest call it makes, but not back to its caller or into other concurrent calls.
        /// </summary>
        private readonly AsyncLocal<Boolean> awsFlow = new AsyncLocal<Boolean>();
        #region "--------Private Properties--------"
        readonly JsonSerializerSettings _serializerSettings;
        /// <summary>
        /// Null or empty means ordinary certificate validation; UpdateServerKey sets it.
        /// </summary>
        private String serverKey;
        /// <summary>
        /// Replaced at the start of most calls and filled with the reply body and status, then
        /// serialized into the error log on failure; because one field serves all calls, it
        /// describes whichever call last replaced it.
        /// </summary>
        ApiErrorModel errorModel = new ApiErrorModel();

        private readonly Action<HttpStatusCode, string> _defaultErrorHandler = (statusCode, body) =>
        {
            // For example, 200, 204 and 302 return quietly, while 100, 401 and 500 throw and carry
            // the body along.
            if ((int)statusCode >= 200 && (int)statusCode < 400) return;


            throw new RestClientException(statusCode, body);
        };


        #endregion


        #region "------- Private Methods -------"

        /// <summary>
        /// Every request gets its own handler and client, and callers dispose the client after a
        /// single send. A long request allows 40 minutes, others 720 seconds (12 minutes).
        /// </summary>
        private HttpClient GetClient(bool longTimeout = false)
        {

            HttpClient httpClient = new HttpClient(new HttpClientHandler()
            {
                ServerCertificateCustomValidationCallback = (HttpRequestMessage sender, X509Certificate2 cert, X509Chain chain, SslPolicyErrors sslPolicyErrors) =>
                {
                    // The callback reads serverKey at handshake time, so a key set later by
                    // UpdateServerKey still applies to clients built before it. With no key, only
                    // a chain with no policy errors is accepted.
                    if (String.IsNullOrEmpty(serverKey)) return sslPolicyErrors == SslPolicyErrors.None;

                    // The pin compares the configured key, with spaces removed and upper-cased,
                    // against the certificate's public key as a hex string, so the stored key must
                    // be that same hex form; any chain or name errors are ignored once a key is
                    // set, and a match alone decides. A null certificate never matches.
                    Boolean isCorrect = serverKey.Replace(" ", null).ToUpper(CultureInfo.InvariantCulture) == cert?.GetPublicKeyString();

                    // Returning false fails the TLS handshake, so the pending SendAsync throws an
                    // HttpRequestException.
                    if (!isCorrect)
                        LoggerService.Instance?.TrackError(new UnauthorizedAccessException(), null, true, "Certificated mis matched");

                    return isCorrect;


                }
            });

            if (longTimeout)
            httpClient.Timeout = TimeSpan.FromMinutes(40);
            else
            httpClient.Timeout = TimeSpan.FromSeconds(720);

            return httpClient;
        }

        /// <summary>
        /// The only place that adds the Bearer header and the upload body. With useAuthToken false
        /// the header stays off even when a token is stored.
        /// </summary>
        private HttpRequestMessage ProcessRequest(HttpMethod method, string url, object payload = null, Boolean includeZumo = false,bool includePDL= false, bool longRequest = false, bool useAuthToken = true)
        {


            try
            {
                // This must run before the finally clears awsFlow, because PrepareRequest also
                // reads the flag to label the body.
                HttpRequestMessage httpRequest = PrepareRequest(method, url, payload);

                if (useAuthToken && !String.IsNullOrEmpty(authToken))
                    httpRequest.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken);

                // awsFlow is set by the upload call that asked for it and switched off again in
                // the finally below, so it shapes this one request only. It is async-local, so a
                // request running beside that call, or after it failed, never sees it.
                if (awsFlow.Value)
                {
                    // The form replaces whatever body PrepareRequest set. In upload mode the
                    // payload is therefore not JSON: its ToString() is opened as a file path, so a
                    // null payload or a missing file throws, and the error is logged and rethrown
                    // below.
                    MultipartFormDataContent form = new MultipartFormDataContent();
                    FileStream stream = new FileStream(payload.ToString(), FileMode.Open, FileAccess.Read);
                    // The file is always sent under the field name "zipfile" with the file name
                    // "zipFiles.zip", whatever its real name is.
                    form.Add(new StreamContent(stream), "zipfile", "zipFiles.zip");
                    // The file stream now belongs to the form content, which is disposed with the
                    // request by the callers' using statements.
                    httpRequest.Content = form;
                }
                return httpRequest;
            }
            catch(Exception exp)
            {
                // Logged here and rethrown; the finally still clears the flag.
                LoggerService.Instance?.TrackError(exp, null, false, "");
                throw exp;
            }
            finally
            {
                // Clearing the flag here means it shapes at most the next request built in the
                // same async flow.
                awsFlow.Value = false;
            }
        }

        private HttpRequestMessage PrepareRequest(HttpMethod method, string url, object payload)
        {

            Uri uri = PrepareUri(url);
            HttpRequestMessage httpRequest = new HttpRequestMessage(method, uri);
            // A null payload, as with GET and DELETE, leaves the request without a body.
            if (payload != null)
            {
                string payloadJson = JsonConvert.SerializeObject(payload);
                // In upload mode the JSON body is only labelled multipart/form-data, and
                // ProcessRequest then replaces it with the real form.
                if (!awsFlow.Value)
                    httpRequest.Content = new StringContent(payloadJson, Encoding.UTF8, "application/json");
                else
                    httpRequest.Content = new StringContent(payloadJson, Encoding.UTF8, "multipart/form-data");
            }

            return httpRequest;
        }

        private Uri PrepareUri(string url)
        {

            // new Uri(string) accepts only absolute URLs; a relative one throws UriFormatException
            // before anything is sent.
            return new Uri(url);
        }
        /// <summary>
        /// A supplied handler replaces the default check completely and decides alone which
        /// statuses throw; every call in this class passes none, so the 200–399 rule applies.
        /// </summary>
        private void HandleIfErrorResponse(HttpStatusCode statusCode, string content,Action<HttpStatusCode,string> errorHandler=null)
        {


           

            if (errorHandler != null)
            {
                errorHandler(statusCode, content);
            }
            else
            {
                _defaultErrorHandler(statusCode, content);
            }
        }
        private T GetValue<T>(String value)
        {
            // Reached only when T is string, so ChangeType hands back the body unchanged.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Builds through PrepareRequest directly, so there is no Bearer header and no multipart
        /// form. It returns the send task without awaiting it, so its catch sees only preparation
        /// errors such as a bad URL; network errors and statuses go unchecked here.
        /// </summary>
        private Task<HttpResponseMessage> RequestAsync(HttpMethod method, String url, Object payload = null,Boolean includeZumo=false, bool longRequest = false)
        {

           

            try
            {

                HttpRequestMessage httpRequest = PrepareRequest(method, url, payload);

                HttpClient httpClient = GetClient(longRequest);

                return httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead);
            }
            catch (Exception exp)
            {
                LoggerService.Instance?.TrackError(exp, null, false, "");
                throw exp;
            }

        }

        private String GetResponse { get; set; }
        #endregion


        #region "------- Public API Methods  -------"


        public async Task<T> GetAsync<T>(String url, Boolean useAuthToken = true)
        {

            try
            {
                    string serializedResult = "";

                    // With the live API off no token is loaded, so whatever authToken an earlier
                    // call left is used.
                    if (Settings.Instance.IsLiveApiEnabled)
                    {
                        string tokenValue = "";
                        List<SecureSettingsModel> model = await DBService.Instance.GetAllLite<SecureSettingsModel>();
                        if (model != null && model.Count > 0)
                        {
                            // Only the first stored row's token is used; the Count check keeps an
                            // empty list from reaching FirstOrDefault.
                            tokenValue = model.FirstOrDefault().Token;
                        }
                        var authTokenValue = HextoString(tokenValue);

                        // If decoding yields nothing, the token from an earlier call stays in place
                        // and is still sent, because authToken is shared across calls; with
                        // useAuthToken false no token is sent.
                        if (!String.IsNullOrEmpty(authTokenValue) & useAuthToken)
                            authToken = authTokenValue;
                    }


                    // The method and URL are recorded before sending, so a failed send still logs
                    // them.
                    errorModel = new ApiErrorModel();
                    errorModel.RequestType = "GET";
                    errorModel.RequestUrl = url;

              

                    using var httpRequest = ProcessRequest(HttpMethod.Get, url, useAuthToken: useAuthToken);

                    using (var httpClient = GetClient())
                    {
                        // The client is new for this request, so the no-cache header on its
                        // defaults affects this one request only.
                        httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                        using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                        {
                            serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                            // Here the status check runs before errorModel receives the body and
                            // status, so a failing status throws RestClientException into the
                            // general catch, which logs exp.Message rather than errorModel.
                            HandleIfErrorResponse(response.StatusCode, serializedResult);

                            errorModel.ErrorMessage = serializedResult;
                            errorModel.StatusCode = response.StatusCode.ToString();
                        }
                    }



                    // A string T gets the raw body; any other T is deserialized from JSON.
                    if (typeof(T) == typeof(string))
                    {
                        return GetValue<T>(serializedResult);
                    }
                    else
                    {
                        return JsonConvert.DeserializeObject<T>(serializedResult);
                    }
            }
            catch (WebException exp)
            {
                string errorModelStr = "";
                // For a transport failure no response was read, so the logged model holds only the
                // method and URL.
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
            catch (HttpRequestException exp)
            {

                string errorModelStr = "";
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
            catch (Exception exp)
            {

                // RestClientException from the status check and JSON errors land here and are
                // logged with their message.
                LoggerService.Instance?.TrackError(exp, null, false, exp.Message);
                throw exp;
            }

        }


        /// <summary>
        /// isAWSUpload switches awsFlow on for this call's request only when the live API is
        /// enabled; otherwise the body is sent as JSON.
        /// </summary>
        public async Task<T> PostAsync<T>(string url, object payload, bool useAuthToken = true, bool longRequest = false,bool isAWSUpload=false)
        {

            try
            {
                string serializedResult = "";

                if (Data.Helpers.Settings.Instance.IsLiveApiEnabled)
                {
                    // Set before the awaited database call; the async-local value survives the
                    // await within this method, and ProcessRequest clears it after use.
                    awsFlow.Value = isAWSUpload;
                    string tokenValue = "";
                    List<SecureSettingsModel> model =  await DBService.Instance.GetAllLite<SecureSettingsModel>();
                    if (model != null && model.Count > 0)
                    {
                        tokenValue = model.FirstOrDefault().Token;
                    }
                    var authTokenValue = HextoString(tokenValue);

                    if (!String.IsNullOrEmpty(authTokenValue) & useAuthToken)
                        authToken = authTokenValue;
                }

                HttpStatusCode httpClientResponse;


                  errorModel = new ApiErrorModel();
                  errorModel.RequestType = "POST";
                  errorModel.RequestUrl = url;


                // In upload mode the payload here must be a file path, not an object to serialize.
                using var httpRequest = ProcessRequest(HttpMethod.Post, url, payload, useAuthToken: useAuthToken);

                // longRequest selects the 40-minute client.
                using (var httpClient = GetClient(longRequest))
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        httpClientResponse = response.StatusCode;
                        

                        errorModel.ErrorMessage = serializedResult;
                        errorModel.StatusCode = response.StatusCode.ToString();
                    }
                }


                // The status is checked only after the client is disposed, so the logged
                // errorModel holds the body and status of this call.
                HandleIfErrorResponse(httpClientResponse, serializedResult);

                if (typeof(T) == typeof(string))
                {
                    return GetValue<T>(serializedResult);
                }
                else
                {
                    return JsonConvert.DeserializeObject<T>(serializedResult);
                }

            }
            catch (WebException exp)
            {

                string errorModelStr = "";
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
            catch (Exception exp)
            {

                string errorModelStr = "";
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
        }
       
        /// <summary>
        /// This overload never loads a token, so it uses whatever token earlier calls left behind,
        /// and always sends the payload as JSON.
        /// </summary>
        public async Task<T> PutAsync<T>(string url, object payload, bool useAuthToken = true)
        {
            try
            {
                string serializedResult = "";

                HttpStatusCode httpClientResponseCode;

                errorModel = new ApiErrorModel();
                errorModel.RequestType = "PUT";
                errorModel.RequestUrl = url;

                // Only HttpRequestException is caught and logged below; a RestClientException, a
                // bad URL or a JSON error reaches the caller without being logged here.
                using var httpRequest = ProcessRequest(HttpMethod.Put, url, payload, useAuthToken: useAuthToken);

                using (var httpClient = GetClient())
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        httpClientResponseCode = response.StatusCode;

                        errorModel.ErrorMessage = serializedResult;
                        errorModel.StatusCode = response.StatusCode.ToString();
                    }
                }



                HandleIfErrorResponse(httpClientResponseCode, serializedResult);

                if (typeof(T) == typeof(string))
                {
                    return GetValue<T>(serializedResult);
                }
                else
                {
                    return JsonConvert.DeserializeObject<T>(serializedResult);
                }

            }
            catch (HttpRequestException exp)
            {

                string errorModelStr = "";
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
        }

        /// <summary>
        /// Sends a GET that carries a JSON body. errorModel is never touched, so failures are
        /// logged with empty details.
        /// </summary>
        public async Task<T> GetWithPayloadAsync<T>(string url, object payload, bool useAuthToken = true, bool IncludeZumo = false, bool longRequest = false)
        {

            try
            {
                string serializedResult = "";

                if (Data.Helpers.Settings.Instance.IsLiveApiEnabled)
                {
                    string tokenValue = "";
                    List<SecureSettingsModel> model = await DBService.Instance.GetAllLite<SecureSettingsModel>();
                    if (model != null && model.Count > 0)
                    {
                        tokenValue = model.FirstOrDefault().Token;
                    }
                    var authTokenValue = HextoString(tokenValue);

                    if (!String.IsNullOrEmpty(authTokenValue) & useAuthToken)
                        authToken = authTokenValue;
                }

                HttpStatusCode httpClientResponseCode;



                // The payload becomes a JSON body on the GET request.
                using var httpRequest = ProcessRequest(HttpMethod.Get, url, payload, useAuthToken: useAuthToken);

                using (var httpClient = GetClient(longRequest))
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        httpClientResponseCode = response.StatusCode;
                    }
                }



                HandleIfErrorResponse(httpClientResponseCode, serializedResult);

                if (typeof(T) == typeof(string))
                {
                    return GetValue<T>(serializedResult);
                }
                else
                {
                    return JsonConvert.DeserializeObject<T>(serializedResult);
                }
            }
            catch (WebException exp)
            {

                LoggerService.Instance?.TrackError(exp, null, false, "");
                throw exp;
            }
            catch (Exception exp)
            {

                LoggerService.Instance?.TrackError(exp, null, false, "");
                throw exp;
            }
        }

        /// <summary>
        /// Wraps a PUT with two logged events, one before sending and one with the reply. isAwsFlow
        /// takes effect only when the live API is on.
        /// </summary>
        public async Task<T> PutAsync<T>(string url, object payload, bool useAuthToken = true, bool isAwsFlow = false,bool isClockIn=false,string visitId="")
        {
            try
            {
                // Serialized here only for the event; PrepareRequest serializes the payload again
                // for the body.
                string jpayload = JsonConvert.SerializeObject(payload);







                Dictionary<String, String> data = new Dictionary<String, String>();
                data.Add("jsonData", jpayload);


                String clockinText = isClockIn ? "ClockIn: " : "Clockout: ";
                // With isClockIn true and visitId "17", the name is "ClockIn: 17: " followed by
                // the local time from DateTime.Now.ToString() in the current culture; with false
                // it starts "Clockout: ".
                String name = clockinText+visitId+": " + DateTime.Now.ToString();

                // The flag is logged as "1" or "0".
                if (isClockIn)
                {
                    data.Add("isClockIn", "1");
                }
                else
                {
                    data.Add("isClockIn", "0");
                }
                
                LoggerService.Instance?.TrackEvent(name, data);




                string serializedResult = "";


                if (Data.Helpers.Settings.Instance.IsLiveApiEnabled)
                {
                    // When this is true, ProcessRequest sends the payload as a zip file path
                    // rather than JSON, although the event above still logged that path as a JSON
                    // string.
                    awsFlow.Value = isAwsFlow;
                    string tokenValue = "";
                    List<SecureSettingsModel> model = await DBService.Instance.GetAllLite<SecureSettingsModel>();
                    if (model != null && model.Count > 0)
                    {
                        tokenValue = model.FirstOrDefault().Token;
                    }
                    var authTokenValue = HextoString(tokenValue);

                    if (!String.IsNullOrEmpty(authTokenValue) & useAuthToken)
                        authToken = authTokenValue;
                }

                HttpStatusCode httpClientResponseCode;
               


                using var httpRequest = ProcessRequest(HttpMethod.Put, url, payload, useAuthToken: useAuthToken);

                using (var httpClient = GetClient())
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        httpClientResponseCode = response.StatusCode;

                        Dictionary<String, String> resdata = new Dictionary<String, String>();

                        

                        // The response event is logged inside the using, before the status check,
                        // so failing statuses are recorded too.
                        String resname = clockinText + visitId+ " Response: " + DateTime.Now.ToString();
                        if (isClockIn)
                        {
                            resdata.Add("isClockIn", "1");
                        }
                        else
                        {
                            resdata.Add("isClockIn", "0");
                        }
                        resdata.Add("Response", serializedResult);
                        resdata.Add("StatusCode", httpClientResponseCode.ToString());

                        LoggerService.Instance?.TrackEvent(resname, resdata);
                    }
                }



                // The status is checked only after the response event has been logged.
                HandleIfErrorResponse(httpClientResponseCode, serializedResult);

                if (typeof(T) == typeof(string))
                {
                    return GetValue<T>(serializedResult);
                }
                else
                {
                    return JsonConvert.DeserializeObject<T>(serializedResult);
                }

            }
            catch (HttpRequestException exp)
            {

                LoggerService.Instance?.TrackError(exp, null, false, "");
                Dictionary<String, String> data = new Dictionary<String, String>();

                String name = visitId + ": " + DateTime.Now.ToString();
                data.Add(name, "");

                LoggerService.Instance?.TrackEvent(isClockIn ? "ClockIn Error: " : "Clockout Error: ", data);

                throw exp;
            }
            catch (Exception exp)
            {
                // Other exceptions, RestClientException among them, are logged only through
                // TrackError, with no event.
                LoggerService.Instance?.TrackError(exp, null, false, "");
                throw exp;
            }
        }

        /// <summary>
        /// Always switches the shared client into upload mode for this request, so the payload must
        /// be the path of a zip file.
        /// </summary>
        public async Task<T> PutAsyncS3Bucket<T>(string url, object payload, bool useAuthToken = false, bool isAwsFlow = false)
        {
            try
            {
                
                // Upload mode is set whatever the live setting, and no token is loaded. Since
                // useAuthToken defaults to false, a Bearer header is sent only when the caller
                // asks for it and an earlier call left a token.
                awsFlow.Value = true;

                string serializedResult = "";
                
                HttpStatusCode httpClientResponseCode;



                // The payload must be the path of a readable file; a missing file throws
                // FileNotFoundException, which ProcessRequest logs and which then passes through
                // this method.
                using var httpRequest = ProcessRequest(HttpMethod.Put, url, payload, useAuthToken: useAuthToken);

                using (var httpClient = GetClient())
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        httpClientResponseCode = response.StatusCode;
                    }
                }



                HandleIfErrorResponse(httpClientResponseCode, serializedResult);

                if (typeof(T) == typeof(string))
                {
                    return GetValue<T>(serializedResult);
                }
                else
                {
                    return JsonConvert.DeserializeObject<T>(serializedResult);
                }

            }
            catch (HttpRequestException exp)
            {

                LoggerService.Instance?.TrackError(exp, null, false, "");
                throw exp;
            }
        }

        /// <summary>
        /// Reads the text two characters at a time as hex bytes and decodes them as ASCII. For
        /// example, "4142" takes indices 0 and 2, giving 0x41 and 0x42, which decode to "AB".
        /// </summary>
        public static String HextoString(String InputText)
        {
            try
            {



                // Null or empty input is returned as it is, so null stays null.
                if (!string.IsNullOrEmpty(InputText))
                {

                    // With an odd length, such as "414", the last Substring(2, 2) runs past the
                    // end and throws; a non-hex pair such as "ZZ" throws FormatException. Both are
                    // caught below.
                    byte[] bytes = Enumerable.Range(0, InputText.Length)
                                     .Where(x => x % 2 == 0)
                                     .Select(x => Convert.ToByte(InputText.Substring(x, 2), 16))
                                     .ToArray();
                    // ASCII decoding turns any byte above 0x7F into '?'.
                    return System.Text.Encoding.ASCII.GetString(bytes);
                }
                return InputText;
            }
            catch(Exception exp)
            {
                LoggerService.Instance?.TrackError(exp, null, false, "");
                // An empty result makes the callers keep their earlier token.
                return "";
            }
        }

        #endregion



        /// <summary>
        /// Takes effect at the next handshake, since the validation callback reads the field then.
        /// Null or empty switches back to ordinary certificate validation.
        /// </summary>
        public void UpdateServerKey(String key)
        {
            this.serverKey = key;
        }

        #region "------- Public API Methods  -------"


        /// <summary>
        /// Works like the other PostAsync, but adds the caller's headers to the request.
        /// </summary>
        public async Task<T> PostAsync<T>(string url, object payload, Dictionary<String,String> header,bool useAuthToken = true, bool longRequest = false, bool isAWSUpload = false)
        {

            try
            {
                string serializedResult = "";

                if (Data.Helpers.Settings.Instance.IsLiveApiEnabled)
                {
                    awsFlow.Value = isAWSUpload;
                    string tokenValue = "";
                    List<SecureSettingsModel> model = await DBService.Instance.GetAllLite<SecureSettingsModel>();
                    if (model != null && model.Count > 0)
                    {
                        tokenValue = model.FirstOrDefault().Token;
                    }
                    var authTokenValue = HextoString(tokenValue);

                    if (!String.IsNullOrEmpty(authTokenValue) & useAuthToken)
                        authToken = authTokenValue;
                }

                HttpStatusCode httpClientResponse;


                errorModel = new ApiErrorModel();
                errorModel.RequestType = "POST";
                errorModel.RequestUrl = url;


                using var httpRequest = ProcessRequest(HttpMethod.Post, url, payload, useAuthToken: useAuthToken);

                // The headers are added after ProcessRequest, and a null dictionary is skipped.
                // HttpRequestHeaders.Add throws InvalidOperationException for content headers such
                // as Content-Type, and that error is caught and logged below.
                if (header != null)
                {
                    foreach (var headerelem in header)
                    {
                        httpRequest.Headers.Add(headerelem.Key, headerelem.Value);
                    }
                }

                using (var httpClient = GetClient(longRequest))
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        httpClientResponse = response.StatusCode;


                        errorModel.ErrorMessage = serializedResult;
                        errorModel.StatusCode = response.StatusCode.ToString();
                    }
                }


                HandleIfErrorResponse(httpClientResponse, serializedResult);

                if (typeof(T) == typeof(string))
                {
                    return GetValue<T>(serializedResult);
                }
                else
                {
                    return JsonConvert.DeserializeObject<T>(serializedResult);
                }

            }
            catch (WebException exp)
            {

                string errorModelStr = "";
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
            catch (Exception exp)
            {

                string errorModelStr = "";
                if (errorModel != null)
                {
                    errorModelStr = JsonConvert.SerializeObject(errorModel);
                }
                LoggerService.Instance?.TrackError(exp, null, false, errorModelStr);
                throw exp;
            }
        }

        public Task<T> WEPostAsync<T>(string url, object payload, bool useAuthToken = true, bool IncludeZumo = false, bool longRequest = false)
        {
            // The IncludeZumo and longRequest values are passed straight through to SendAsync.
            return SendAsync<T>(HttpMethod.Post, url, payload, useAuthToken, IncludeZumo, longRequest);
        }

        /// <summary>
        /// The reply body is read only for the status check; default(T) comes back.
        /// </summary>
        public Task<T> PutAsyncWithoutReturnContent<T>(string url, object payload, bool useAuthToken = true)
        {
            return SendAsync<T>(HttpMethod.Put, url, payload, useAuthToken, readContent: false);
        }

        /// <summary>
        /// No payload is given, so the request goes out without a body.
        /// </summary>
        public Task<T> DeleteAsync<T>(string url, bool useAuthToken = true)
        {
            return SendAsync<T>(HttpMethod.Delete, url, null, useAuthToken);
        }

        /// <summary>
        /// Loads the stored token as GetAsync does, sends one request, throws on a failed status
        /// and returns the body as a string or as deserialized JSON.
        /// </summary>
        private async Task<T> SendAsync<T>(HttpMethod method, string url, object payload, bool useAuthToken, bool includeZumo = false, bool longRequest = false, bool readContent = true)
        {
            try
            {
                if (Settings.Instance.IsLiveApiEnabled)
                {
                    List<SecureSettingsModel> model = await DBService.Instance.GetAllLite<SecureSettingsModel>();
                    // If there are no rows or the token is null, HextoString(null) returns null,
                    // and the earlier authToken is kept.
                    var authTokenValue = HextoString(model?.FirstOrDefault()?.Token);

                    if (!String.IsNullOrEmpty(authTokenValue) & useAuthToken)
                        authToken = authTokenValue;
                }

                errorModel = new ApiErrorModel();
                // Uses the method's own name, for example "DELETE".
                errorModel.RequestType = method.Method;
                errorModel.RequestUrl = url;

                // The arguments are passed by position in ProcessRequest's order: includeZumo,
                // includePDL as false, longRequest, then useAuthToken.
                using (var httpRequest = ProcessRequest(method, url, payload, includeZumo, false, longRequest, useAuthToken))
                using (var httpClient = GetClient(longRequest))
                {
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
                    using (var response = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false))
                    {
                        string serializedResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // errorModel is filled before the status check, so a failing status logs
                        // this call's body and status.
                        errorModel.ErrorMessage = serializedResult;
                        errorModel.StatusCode = response.StatusCode.ToString();

                        HandleIfErrorResponse(response.StatusCode, serializedResult);

                        // Skipping conversion returns default(T): null for reference types, 0 for
                        // int.
                        if (!readContent)
                            return default(T);
                        if (typeof(T) == typeof(string))
                            return GetValue<T>(serializedResult);
                        return JsonConvert.DeserializeObject<T>(serializedResult);
                    }
                }
            }
            catch (Exception exp)
            {
                LoggerService.Instance?.TrackError(exp, null, false, JsonConvert.SerializeObject(errorModel));
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
        }

        #endregion
    }
}
