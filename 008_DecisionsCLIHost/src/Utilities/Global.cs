/*
 * Keeps the command line's session state in static members: the user context, the current folder
 * and entity, the active command line, an entity type filter, and the action commands open to the
 * user and the current entity. The UserContext, CurrentFolder and CurrentEntity setters rebuild
 * those command arrays by asking the folder service for CLI and WebForm actions, but only when the
 * new value differs from the old one. Setting UserContext refreshes only the global actions;
 * entity actions are rebuilt only when the folder or entity changes, and are empty while no user
 * context is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.ServiceLayer.Actions;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.Host.Interfaces;
using TorveNor.ServiceLayer.Utilities;
using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.Host.Actions.Native;
using TorveNor;
using TorveNor.ServiceLayer;
using Decisions.CLI.UI;

namespace Decisions.CLI.Host.Utilities
{
    internal static class Global
    {
        private static TorveNor.Log log = new TorveNor.Log(typeof(Global));

        // accessible resources
        private static AbstractUserContext userContext;
        private static Settings settings;
        private static Folder currentFolder;
        private static EntityHeaderData currentEntity;
        private static ICommandLine currentCommandLine;
        private static string currentEntityTypeFilter;
        private static string userID;
        /// <summary>
        /// Both arrays stay null, not empty, until their first refresh runs.
        /// </summary>
        private static ICommand[] globalActionsCommands;
        private static ICommand[] entityActionsCommands;

        public static string UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

        /// <summary>
        /// The getter and the comparison in the setter both read UserContextHolder.GetCurrent, not
        /// the private userContext field.
        /// </summary>
        public static AbstractUserContext UserContext
        {
            get
            {
                return UserContextHolder.GetCurrent();
            }
            set
            {
                // SetCurrent runs before the refresh, so if the refresh throws, the new context
                // stays in place with the previous global commands.
                if (value != UserContextHolder.GetCurrent())
                {
                    UserContextHolder.SetCurrent(value);
                    UpdateGlobalActionsCommands();
                }
            }
        }

        public static string ServiceHostManagerDirectory { get; set; }

        public static string CurrentScriptFile { get; set; }

        public static Settings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        public static Folder CurrentFolder
        {
            get
            {
                return currentFolder;
            }
            set
            {
                // The entity field is cleared directly rather than through CurrentEntity so that
                // only one refresh runs; the folder then acts as the entity, by its FolderID and
                // the Folder type name, and a null folder empties the entity actions. If the
                // refresh throws, the new folder and cleared entity remain.
                if (value != currentFolder)
                {
                    currentEntity = null;
                    currentFolder = value;
                    UpdateEntityActionsCommands(
                        currentFolder == null
                            ? null
                            : new EntityHeaderData
                            {
                                Id = currentFolder.FolderID,
                                TypeName = typeof(Folder).FullName
                            });
                }
            }
        }
        
        public static EntityHeaderData CurrentEntity
        {
            get
            {
                return currentEntity;
            }
            set
            {
                // Setting null empties the entity actions; CurrentFolder is left as it is either
                // way.
                if (value != currentEntity)
                {
                    currentEntity = value;
                    UpdateEntityActionsCommands(currentEntity);
                }
            }
        }

        public static ICommandLine CurrentCommandLine
        {
            get
            {
                return currentCommandLine;
            }
            set
            {
                currentCommandLine = value;
            }
        }

        public static string CurrentEntityTypeFilter
        {
            get
            {
                return currentEntityTypeFilter;
            }
            set
            {
                currentEntityTypeFilter = value;
            }
        }

        public static ICommand[] GlobalActionsCommands
        {
            get
            {
                return globalActionsCommands;
            }
        }

        public static ICommand[] EntityActionsCommands
        {
            get
            {
                return entityActionsCommands;
            }
        }

        /// <summary>
        /// Can be called directly to refresh the list. With no user context the list becomes empty
        /// without a service call; on a service error it logs, rethrows wrapped, and keeps the
        /// previous array.
        /// </summary>
        public static void UpdateGlobalActionsCommands()
        {
            FolderServiceClient folderService = new FolderServiceClient();
            if (UserContext == null)
            {
                globalActionsCommands = new ICommand[0];
            }
            else
            {

                BaseActionType[] actions;
                try
                {
                    actions = folderService.GetGlobalActions(UserContext, new EntityActionType[] { EntityActionType.CLI, EntityActionType.WebForm });
                }
                catch (Exception ex)
                {
                    log.LogError(null, ex, "error getting all cli global actions");
                    throw new Exception("error getting all cli global actions", ex);
                }
                List<ICommand> actionCommands = new List<ICommand>();
                if (actions != null)
                {
                    foreach (BaseActionType action in actions)
                    {
                        // An action with a CLI handler becomes a CLI command even if it also has a
                        // web form handler, and one with neither is dropped: one CLI, one web form
                        // and one bare action give two commands.
                        if (action.CLIActionHandler != null)
                        {
                            actionCommands.Add(new CLIEntityActionCommand(action));
                        }
                        else if (action.WebFormActionHandler != null)
                        {
                            actionCommands.Add(new WebFormEntityActionCommand(action));
                        }
                    }
                }
                globalActionsCommands = actionCommands.ToArray();
            }
        }
        /// <summary>
        /// Same steps as UpdateGlobalActionsCommands, but asks for one entity's actions by its type
        /// name and Id; a null Id is passed on as is and shown as "&lt;NULL&gt;" in the log text.
        /// </summary>
        private static void UpdateEntityActionsCommands(EntityHeaderData entity)
        {
            FolderServiceClient folderService = new FolderServiceClient();
            if (UserContext == null || entity == null)
            {
                entityActionsCommands = new ICommand[0];
            }
            else
            {
                log.LogDebug(null, string.Format("getting cli entity '{0}' actions", entity.Id ?? "<NULL>"));

                BaseActionType[] actions;
                try
                {
                    actions = folderService.GetActionsForAnyEntity(UserContext, new EntityActionType[] { EntityActionType.CLI, EntityActionType.WebForm }, entity.TypeName, entity.Id);
                }
                catch (Exception ex)
                {
                    log.LogError(null, ex, string.Format("error getting cli entity '{0}' actions", entity.Id ?? "<NULL>"));
                    throw new Exception(string.Format("error getting cli entity '{0}' actions", entity.Id ?? "<NULL>"), ex);
                }
                List<ICommand> actionCommands = new List<ICommand>();
                if (actions != null)
                {
                    foreach (BaseActionType action in actions)
                    {
                        if (action.CLIActionHandler != null)
                        {
                            actionCommands.Add(new CLIEntityActionCommand(action));
                        }
                        else if (action.WebFormActionHandler != null)
                        {
                            actionCommands.Add(new WebFormEntityActionCommand(action));
                        }
                    }
                }
                entityActionsCommands = actionCommands.ToArray();
            }
        }

    }
}
