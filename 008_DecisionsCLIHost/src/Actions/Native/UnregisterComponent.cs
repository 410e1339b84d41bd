/*
 * Deletes a component registration found by name and class name in a folder. The folder is the
 * system Components folder by default, or a path below it given by -folder. The path is resolved
 * like in registration, but no folders are created. The Components folder id is cached in a static
 * field. A missing entry only prints a message.
 */
using System;
using System.Collections.Generic;
using System.IO;

using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions.Common;
using Decisions.CLI.Host.Utilities;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.ServiceLayer.Services.Folder;

namespace Decisions.CLI.Host.Actions.Native
{
    class UnregisterComponent : ICommand
    {
        #region ICommand Members

        static Log log = new Log("UnregisterComponent");
        /// <summary>
        /// Null until the first successful lookup, then reused for the rest of the process
        /// regardless of later user contexts.
        /// </summary>
        static string componentsFolderID;

        public string GetUsage()
        {
            return "unregistercomponent -name <name> -classname <classname> [-folder <relative path>] [-folderid id]";
        }

        public string Name
        {
            get { return "unregistercomponent"; }
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");

            string name = null;
            string className = null;
            string targetFolderPath = null;
            string targetFolderIdText = null;

            if (args.ContainsKey("name") && args["name"].Val != null)
                name = args["name"].Val;
            else
                throw new Exception("name was not specified");

            if (args.ContainsKey("classname") && args["classname"].Val != null)
                className = args["classname"].Val;
            else
                throw new Exception("classname was not specified");

            // -folder may be left out, but when the switch is present it needs a value. -folderid
            // is read only through GetTargetFolderID, so it has an effect only together with
            // -folder.
            if (args.ContainsKey("folder"))
            {
                targetFolderPath = args["folder"].Val;
                if (targetFolderPath == null)
                    throw new Exception("path was not specified");
            }

            if (args.ContainsKey("folderid"))
            {
                targetFolderIdText = args["folderid"].Val;
            }

            string targetFolderID = null;
            if (targetFolderPath != null)
            {
                try
                {
                    targetFolderID = GetTargetFolderID(targetFolderPath, targetFolderIdText);
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                        log.LogError("error getting target folder for path " + targetFolderPath, ex);
                    throw new Exception("error getting target folder for path " + targetFolderPath, ex);
                }
            }
            else
            {
                try
                {
                    targetFolderID = GetComponentsFolderID();
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                        log.LogError("error getting components folder id", ex);
                    throw new Exception("error getting components folder id", ex);
                }

            }

            // Lookup failures are logged and rethrown, wrapped with the name. A found entry is
            // deleted by its ComponentRegistrationId, not by name.
            ElementRegistration foundEntry = null;
            try
            {
                foundEntry = ApiHelper.ConfigurationStorageService.FindConfigurationInFolderByNameAndClassName(Global.UserContext, targetFolderID, name, className);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError("error looking for ElementRegistration with name " + name, ex);
                throw new Exception("error looking for ElementRegistration with name " + name, ex);
            }

            if (foundEntry != null)
            {
                output.WriteLine();
                output.WriteLine("Deleting Component " + name);


                try
                {
                    ApiHelper.ConfigurationStorageService.Delete(Global.UserContext, foundEntry.ComponentRegistrationId);
                }
                catch (Exception ex)
                {
                    throw new Exception("Deleting Component " + name + Environment.NewLine + "Error Message : " + ex.Message, ex);
                }
                output.WriteLine("Component successfully deleted!");
            }
            else
            {
                // An absent component is reported but not treated as an error.
                output.WriteLine(name + " component is not found");
            }           
        }

        /// <summary>
        /// Fetches the system Components folder id on first use and caches it. A null reply from
        /// the folder service becomes an error, so this method never returns null.
        /// </summary>
        private static string GetComponentsFolderID()
        {
            if (componentsFolderID == null)
            {
                if (log.IsDebugEnabled)
                    log.LogDebug("getting Components folder id");
                try
                {
                    componentsFolderID = ApiHelper.FolderService.GetSystemFolderID(Global.UserContext, SystemFolder.Components);
                    if (componentsFolderID == null)
                        throw new Exception("returned Components folder id is null");
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                        log.LogError("error getting Components folder id", ex);
                    throw new Exception("error getting Components folder id", ex);
                }
            }

            return componentsFolderID;
        }

        /// <summary>
        /// Follows the path segments through existing folders by name, starting at the Components
        /// folder and stopping at the first missing one; nothing is created. If every segment
        /// exists, the deepest folder's id is returned. If some are missing, the result is the
        /// -folderid value when one was given, and otherwise the id of the last existing folder.
        /// For "a/b" with only "a" present, this gives the -folderid value or a's id.
        /// </summary>
        private static string GetTargetFolderID(string folderPath, string specifiedFolderId)
        {
            string parentID = GetComponentsFolderID();

            // Both slash kinds are separators and empty pieces are dropped, so "a\b/" equals
            // "a/b". "/" alone yields the Components folder.
            string[] folders = folderPath.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            int existingCount = 0;
            for (existingCount = 0; existingCount < folders.Length; existingCount++)
            {
                Folder folder = ApiHelper.FolderService.GetFolderByParentIDAndName(Global.UserContext, parentID, folders[existingCount]);
                if (folder == null)
                {
                    break;
                }
                else
                {
                    parentID = folder.FolderID;
                }
            }

            // Only the last index can change the result, and only when a folder id was given.
            // Earlier missing segments leave parentID unchanged.
            for (int newFolderIndex = existingCount; newFolderIndex < folders.Length; newFolderIndex++)
            {
                if (newFolderIndex == folders.Length - 1 && !string.IsNullOrEmpty(specifiedFolderId))
                {
                    parentID = specifiedFolderId;
                }             
            }
            return parentID;
        }
        #endregion
    }
}
