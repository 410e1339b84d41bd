// Stand-in for the platform framework's assembly resolver: not the maker's code. Resolves an
// assembly that the runtime can't find from the folders added with AddCustomDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TorveNor.Utilities
{
    public static partial class AssemblyHandling
    {
        private static readonly List<string> customDirectories = new List<string>();

        public static void AddCustomDirectory(string directory)
        {
            lock (customDirectories)
                if (!customDirectories.Contains(directory))
                    customDirectories.Add(directory);
        }

        /// <summary>Drops the added folders that no longer exist.</summary>
        public static void DoCleanup()
        {
            lock (customDirectories)
                customDirectories.RemoveAll(d => !Directory.Exists(d));
        }

        public static Assembly AssembyResolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            lock (customDirectories)
            {
                foreach (string directory in customDirectories)
                {
                    foreach (string extension in new[] { ".dll", ".exe" })
                    {
                        string path = Path.Combine(directory, name + extension);
                        if (File.Exists(path))
                            return Assembly.LoadFrom(path);
                    }
                }
            }
            return null;
        }
    }
}
