using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Decisions.CLI.UI.Interfaces;
using TorveNor;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.Utilities;

namespace Decisions.CLI.Host.Utilities.StartUp
{
    /// <summary>
    /// Finds the external commands: the CLI assemblies installed on the server (installclilib) are
    /// downloaded beside the other client resources, and their command classes are returned.
    /// </summary>
    internal static class InitializeHelper
    {
        private static Log log = new Log("InitializeHelper");

        /// <summary>
        /// The public, concrete ICommand classes with a parameterless constructor; an assembly that
        /// can't be loaded is logged and skipped.
        /// </summary>
        public static Type[] Initialize()
        {
            string downloadDirectory = ResourceDownloader.GetDownloadDirectory(InstallType.StandAloneExe);
            List<Type> commandTypes = new List<Type>();
            foreach (string path in ResourceDownloader.Download(InstallType.UserInterfaceAssembly, downloadDirectory))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(path).GetExportedTypes();
                }
                catch (Exception ex)
                {
                    log.LogError(ex, "error loading cli assembly " + path);
                    continue;
                }
                commandTypes.AddRange(types.Where(t => typeof(ICommand).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null));
            }
            return commandTypes.ToArray();
        }
    }
}
