/*
 * Registers a component entry in configuration storage from command-line arguments, or updates one
 * that already exists. Execute checks -name, -classname and -type, parses the type list into
 * ElementType values, and resolves the target folder. That folder is the system Components folder
 * by default, or a path under it that GetTargetFolderID walks, creating any folders that are
 * missing. An existing entry with the same name and class in that folder is updated, unless -new
 * was given. The Components folder id is fetched once and cached in a static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    class RegisterComponent : ICommand
    {
        /// <summary>
        /// Folder behavior type given to CreateSubFolder for each missing folder that
        /// GetTargetFolderID creates.
        /// </summary>
        const string COMPONENT_BEHAVIOR_TYPE = "TorveNor.ServiceLayer.Utilities.ComponentsFolder";
        /// <summary>
        /// Null until GetComponentsFolderID first succeeds. After that it is reused for the life of
        /// the process, even if Global.UserContext changes later.
        /// </summary>
        static string componentsFolderID;

        #region ICommand Members

        public string Name
        {
            get { return "registercomponent"; }
        }

        public string GetUsage()
        {
           
            // Builds the allowed -type values from the ElementType names. For names A, B and C the
            // loop yields "A|B|C|", and the trailing pipe is then removed to give "A|B|C". The
            // length check skips that removal when the enum has no names.
            string elementList = "";
            foreach (string elemName in 
                Enum.GetNames(typeof(ElementType)))
            {
                elementList += elemName + "|";
            }
            if ( elementList.Length > 0)
            {
                elementList = elementList.Remove(elementList.Length - 1);
            }

            return "registercomponent [-new] -name <name> -classname <classname> [-folder <relative path>] -type <" + elementList + "> [-folderid id]";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");
            string name = null;
            string className = null;
            string type = null;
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

            if (args.ContainsKey("type") && args["type"].Val != null)
                type = args["type"].Val;
            else
                throw new Exception("type was not specified");

            // -folder is optional, but once the switch is present it must carry a value.
            if (args.ContainsKey("folder"))
            {
                targetFolderPath = args["folder"].Val;
                if (targetFolderPath == null)
                    throw new Exception("path was not specified");
            }
            // -folderid only has an effect together with -folder: GetTargetFolderID uses it as the
            // id of the last path segment when that segment has to be created.
            if (args.ContainsKey("folderid"))
            {
                targetFolderIdText = args["folderid"].Val;
            }

            ElementRegistration element = new ElementRegistration();
            element.Name = name;
            element.EntityName = name;
            element.ClassName = className;

            // -type can hold several values separated by pipes, so "a|b" gives two element types.
            // Each value is matched against ElementType ignoring case. An empty piece, such as the
            // middle of "a||b", or an unknown name stops the whole registration.
            List<string> types = new List<string>(type.Split('|'));
            List<ElementType> elemTypes = new List<ElementType>();
            foreach (string t in types)
            {
                if (t.Trim() == string.Empty)
                {
                    log.LogError("empty type");
                    throw new Exception("empty type");
                }
                try
                {
                    ElementType elemType = (ElementType)Enum.Parse(typeof(ElementType), t, true);
                    elemTypes.Add(elemType);
                }
                catch (System.ArgumentException x)
                {
                    log.LogError(string.Format("invalid element type {0}", t), x);
                    throw new Exception(string.Format("invalid element type {0}", t), x);
                }
            }
            element.ElementAttribute = elemTypes.ToArray();
            element.InputData = new TorveNor.Design.Flow.Mapping.DataDescription[] { };
            element.OutcomeData = new TorveNor.Design.Flow.Mapping.OutcomeScenarioData[] { };

            if (targetFolderPath != null)
            {
                try
                {
                    element.EntityFolderID = GetTargetFolderID(targetFolderPath, targetFolderIdText);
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
                    element.EntityFolderID = GetComponentsFolderID();
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                        log.LogError("error getting components folder id", ex);
                    throw new Exception("error getting components folder id", ex);
                }

            }

            // The duplicate check covers only the resolved folder. The same name and class name in
            // another folder counts as a separate component.
            ElementRegistration foundEntry = null;
            try
            {
                foundEntry = ApiHelper.ConfigurationStorageService.FindConfigurationInFolderByNameAndClassName(Global.UserContext, element.EntityFolderID, element.Name, element.ClassName);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError("error looking for ElementRegistration with name " + element.Name, ex);
                throw new Exception("error looking for ElementRegistration with name " + element.Name, ex);
            }

            if (foundEntry != null)
            {
                // With -new, a match is an error. Without it, the match is updated by copying its
                // ComponentRegistrationId onto the new element before Save.
                if (args.ContainsKey("new"))
                {
                    if (log.IsErrorEnabled)
                        log.LogError("ElementRegistration with same name and classname already exists in folder " + element.EntityFolderID);
                    throw new Exception("ElementRegistration with same name and classname already exists in folder");
                }

                output.WriteLine();
                output.WriteLine("Updating Component " + name);
                element.ComponentRegistrationId = foundEntry.ComponentRegistrationId;
            }
            else
            {
                output.WriteLine();
                output.WriteLine("Registering Component " + name);
            }

            try
            {
                // When updating, Save receives the element carrying the found registration id;
                // when registering, it gets the element without one. A failure is rethrown with
                // the component name and the original message.
                ApiHelper.ConfigurationStorageService.Save(Global.UserContext, element);
            }
            catch (Exception ex)
            {
                throw new Exception("Registering Component " + name + Environment.NewLine + "Error Message : " + ex.Message, ex);
            }
            output.WriteLine("Component registration done!");
        }

        /// <summary>
        /// Returns the system Components folder id, and queries the folder service only until one
        /// call succeeds. A null reply is turned into an error, so this method never returns null.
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
        /// Resolves a path below the Components folder to a folder id, creating the folders that
        /// are missing. The first loop follows existing folders by name and stops at the first
        /// missing segment. The second loop creates each remaining segment under the one before it.
        /// Example: for "a/b/c" where only "a" exists, "b" is created under a's id with a new GUID.
        /// Then "c" is created under b with a new GUID or the -folderid value, and c's id is
        /// returned. If every segment exists, nothing is created.
        /// </summary>
        private static string GetTargetFolderID(string folderPath, string specifiedFolderId)
        {
            string parentID = GetComponentsFolderID();

            // Both slash kinds separate segments and empty pieces are dropped, so "/a//b/" is read
            // as "a/b". A path made only of separators resolves to the Components folder itself.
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

            for (int newFolderIndex = existingCount; newFolderIndex < folders.Length; newFolderIndex++)
            {
                // curParentID keeps the folder to create under, and parentID is set to the new
                // folder's id. CreateSubFolder takes the new id first and the parent id last. The
                // new id then becomes the parent for the next segment.
                string curParentID = parentID;
                if (newFolderIndex == folders.Length - 1 && !string.IsNullOrEmpty(specifiedFolderId))
                {
                    parentID = specifiedFolderId;
                }
                else
                    parentID = System.Guid.NewGuid().ToString();

                if (log.IsDebugEnabled)
                    log.LogDebug("adding new subfolder " + folders[newFolderIndex]);
                try
                {
                    ApiHelper.FolderService.CreateSubFolder(Global.UserContext, parentID, folders[newFolderIndex], COMPONENT_BEHAVIOR_TYPE, curParentID);
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                        log.LogError("error adding new subfolder " + folders[newFolderIndex], ex);

                    throw new Exception("error adding new subfolder " + folders[newFolderIndex], ex);
                }
            }

            return parentID;
        }

        #endregion
        static Log log = new Log("RegisterComponent");
    }
}
