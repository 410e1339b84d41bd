// Stand-in for the platform framework's file helpers: not the maker's code.
using System;
using System.IO;

namespace TorveNor
{
    public static partial class FileUtilities
    {
        /// <summary>A new, empty folder under the system temp folder.</summary>
        public static DirectoryInfo CreateTempDirectory()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        }

        public static void DirectoryDelete(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }
    }
}
