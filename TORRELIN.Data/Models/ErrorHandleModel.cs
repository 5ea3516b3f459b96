namespace TORRELIN.Data.Models
{
    public class ErrorHandleModel
    {
        /// <summary>
        /// Same key as the server's error bodies, such as "E0203" for a missing file.
        /// </summary>
        public string ErrorCode { get; set; }
    }
}
