/*
 * Keeps plain text logs as files in the app's data directory. Text is either buffered in
 * logBuilder and flushed with LogToFile, or written at once as a timestamped line with
 * LogTextToFile; it can then be read back whole or deleted. Every method rebuilds the path from
 * FileName into the shared LocalPath field. Each one passes any exception to LoggerService instead
 * of throwing.
 */
using System;
using System.IO;
using System.Text;
using Xamarin.Essentials;

namespace TORRELIN.Core
{
    public class LogService
	{
        public string LogText = "";
        public StringBuilder logBuilder = new StringBuilder();
        string LocalPath = "";
        
        public static LogService Instance { get; private set; } = new LogService();

        public LogService()
        {
            logBuilder = new StringBuilder();
            LogText = "";
        }

        public void LogToFile(string FileName)
        {
            try
            {
                LocalPath = Path.Combine(FileSystem.AppDataDirectory, FileName);
                // The buffer is cleared only after the append succeeds, so if writing fails the
                // text stays in logBuilder and is written by the next successful flush.
                LogText = logBuilder.ToString();
                File.AppendAllText(LocalPath, LogText);
                logBuilder.Clear();
                LogText = "";
            }
            catch (Exception ex)
            {

                LoggerService.Instance.TrackError(ex, null, true);
            }

        }
        
        public void LogTextToFile(string textLog,string FileName)
        {
            try
            {
                var d = DateTime.Now;
                // Each call writes one line made of the current local time in the culture's
                // default format, a space, the text and a newline.
                textLog = d.ToString() + " " + textLog + "\n";
                LocalPath = Path.Combine(FileSystem.AppDataDirectory, FileName);
                File.AppendAllText(LocalPath, textLog);
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex, null, true);
            }
        }

        public string GetStoredText(string FileName)
        {
            try
            {
                LocalPath = Path.Combine(FileSystem.AppDataDirectory, FileName);
                return File.ReadAllText(LocalPath);
            }
            catch (Exception ex)
            {
                LoggerService.Instance.TrackError(ex, null, true);
                // Null, not an empty string, tells the caller that the file could not be read, as
                // when it does not exist yet.
                return null;
            }
        }
        public void ClearData(string FileName)
        {
            try
            {
                LocalPath = Path.Combine(FileSystem.AppDataDirectory, FileName);
                File.Delete(LocalPath);
            }
            catch (Exception ex)
            {

                LoggerService.Instance.TrackError(ex);
            }
        }
        
    }
}
