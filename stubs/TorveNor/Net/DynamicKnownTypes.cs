// Stand-in for the platform framework's known-type loader: not the maker's code. Initialize
// records the folder the host hands in and loads the assemblies found there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TorveNor.Net
{
    public partial class DynamicKnownTypes
    {
        private static readonly DynamicKnownTypes instance = new DynamicKnownTypes();

        public static DynamicKnownTypes GetInstance() { return instance; }

        public string Folder { get; private set; }
        public List<Assembly> Assemblies { get; } = new List<Assembly>();

        public void Initialize(string folder)
        {
            Folder = folder;
            if (!Directory.Exists(folder))
                return;
            foreach (string dll in Directory.GetFiles(folder, "*.dll"))
                Assemblies.Add(Assembly.LoadFrom(dll));
        }
    }
}
