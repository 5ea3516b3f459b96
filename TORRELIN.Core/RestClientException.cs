using System;
using System.Net;

namespace TORRELIN.Core
{
    /// <summary>
    /// Thrown for a reply with a failed status; keeps the status and the raw reply body.
    /// </summary>
    public class RestClientException : Exception
    {
        public HttpStatusCode statusCode { get; }
        public string responseBody { get; }

        public RestClientException(HttpStatusCode statusCode, string responseBody)
            : base(statusCode + ": " + responseBody)
        {
            this.statusCode = statusCode;
            this.responseBody = responseBody;
        }
    }
}
