// Stand-in for Xamarin.Essentials.FileSystem, whose real one throws on plain .NET.
// The app's data folder is a folder AppData under the program's own folder, made on first use.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "AppData")).FullName;
            }
        }
    }
}
