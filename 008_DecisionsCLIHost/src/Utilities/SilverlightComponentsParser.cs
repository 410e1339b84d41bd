using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using TorveNor;
using TorveNor.Utilities;

namespace Decisions.CLI.Host.Utilities
{
    /// <summary>
    /// Reads a components assembly: its components are the public, concrete classes implementing
    /// the form-component interface, matched by its full name (this program doesn't reference the
    /// components' library). The platform assemblies they are built on are looked for in the service
    /// host manager directory.
    /// </summary>
    internal class SilverlightComponentsParser
    {
        private const string FormComponentInterface = "Decisions.Silverlight.UI.Forms.IFormComponent";

        private static Log log = new Log("SilverlightComponentsParser");

        private readonly string assemblyPath;
        private readonly string shmDir;
        private Assembly assembly;

        public SilverlightComponentsParser(string assemblyPath, string shmDir)
        {
            if (assemblyPath == null) throw new ArgumentNullException("assemblyPath");
            this.assemblyPath = assemblyPath;
            this.shmDir = shmDir;
        }

        public void Load()
        {
            if (!string.IsNullOrEmpty(shmDir))
            {
                Global.ServiceHostManagerDirectory = shmDir;
                AssemblyHandling.AddCustomDirectory(shmDir);
            }
            assembly = Assembly.LoadFrom(assemblyPath);
        }

        /// <summary>
        /// One component a class, named by its DisplayName when it has one, filed in a Components
        /// subfolder named after the assembly.
        /// </summary>
        public AutoRegisterComponent[] Parse()
        {
            if (assembly == null)
                throw new InvalidOperationException("the assembly is not loaded");

            string folder = assembly.GetName().Name;
            return assembly.GetExportedTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.GetInterface(FormComponentInterface) != null)
                .Select(t =>
                {
                    var displayName = (DisplayNameAttribute)Attribute.GetCustomAttribute(t, typeof(DisplayNameAttribute));
                    log.LogDebug("component class '{0}' found", t.FullName);
                    return new AutoRegisterComponent(displayName != null ? displayName.DisplayName : t.Name, t.FullName, folder);
                })
                .ToArray();
        }
    }
}
