// Stand-in for Microsoft.AppCenter, which is not served here. Nothing is sent anywhere: tracked
// events and errors are appended, one line each, to appcenter.log in FileSystem.AppDataDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Essentials;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose
    }

    public static class AppCenter
    {
        static readonly object gate = new object();

        public static LogLevel LogLevel { get; set; }

        public static void Start(string appSecret, params Type[] services)
        {
        }

        /// <summary>
        /// LoggerService adds the user id to each tracked line itself, so nothing is kept here.
        /// </summary>
        public static void SetUserId(string userId)
        {
        }

        /// <summary>
        /// Appends one line: what was tracked, then its properties as key=value.
        /// </summary>
        internal static void Append(string text, IDictionary<string, string> properties)
        {
            string line = text;
            if (properties != null && properties.Count > 0)
                line += " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            lock (gate)
            {
                File.AppendAllText(Path.Combine(FileSystem.AppDataDirectory, "appcenter.log"), line.Replace("\n", " ") + "\n");
            }
        }
    }
}
