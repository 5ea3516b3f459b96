/*
 * Holds four strings about one failed request; even the status code is text.
 */
namespace TORRELIN.Data.Models
{
    public class ApiErrorModel
    {
        public string RequestType { get; set; }
        public string RequestUrl { get; set; }
        public string ErrorMessage { get; set; }
        public string StatusCode { get; set; }
    }
}
