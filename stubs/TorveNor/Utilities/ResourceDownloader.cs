// Stand-in for the platform framework's client-resource download: not the maker's code. The files
// installed on the platform-server stand-in (table "installedfiles" of TorveNor.StandIn.PlatformStore)
// are written to a folder under the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.StandIn;

namespace TorveNor.Utilities
{
    public static partial class ResourceDownloader
    {
        public static string GetDownloadDirectory(InstallType installType)
        {
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorveNor", "Downloads", installType.ToString());
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>Writes the installed files of that type into the folder and returns their paths.</summary>
        public static string[] Download(InstallType installType, string directory)
        {
            List<InstalledFile> files;
            lock (PlatformStore.Sync)
                files = PlatformStore.Table<InstalledFile>("installedfiles").Where(f => f.InstallType == installType).ToList();
            Directory.CreateDirectory(directory);
            var paths = new List<string>();
            foreach (InstalledFile file in files)
            {
                string path = Path.Combine(directory, Path.GetFileName(file.FileName));
                File.WriteAllBytes(path, file.Contents);
                paths.Add(path);
            }
            return paths.ToArray();
        }
    }
}
