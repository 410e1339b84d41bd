/*
 * Exposes server-defined entity actions as console commands and adds a password-change command.
 * CLIEntityActionCommand is built from an action description: the constructor resolves the handler
 * class the action names, checks that it implements ICLIEntityAction, and instantiates it once to
 * read its usage text. Each Execute then creates a fresh handler and gives it, in order, the
 * logged-in user context, the action, and the selected entity or folder, then runs it. A failure
 * in any step is logged and rethrown wrapped in a step-specific message, with the original as
 * inner exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor;
using TorveNor.Utilities;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.Host.Implementations;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.CLI.Host.Actions.Native
{
    class CLIEntityActionCommand : ICommand
    {
        static TorveNor.Log log = new TorveNor.Log(typeof(CLIEntityActionCommand));

        private readonly Type _targetClass;
        private readonly string _name;
        private readonly string _usage;
        private readonly TorveNor.ServiceLayer.Actions.BaseActionType _action;

        /// <summary>
        /// Every failed check throws, so a command object exists only if its handler class was
        /// found, implements ICLIEntityAction, can be created with a parameterless constructor and
        /// reports a non-null Name. The resolved type is kept in _targetClass for Execute.
        /// </summary>
        public CLIEntityActionCommand(TorveNor.ServiceLayer.Actions.BaseActionType action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (action.Name == null)
                throw new ArgumentException("action has no name", "action");
            if (action.CLIActionHandler == null)
                throw new ArgumentException(string.Format("action '{0}' has no cli handler", action.Name));
            if (action.CLIActionHandler.ClassName == null)
                throw new ArgumentException("CLIActionHandler.ClassName cannot be null", "action");


            try
            {
                _targetClass = TypeUtilities.FindTypeByFullName(action.CLIActionHandler.ClassName, true);
            }
            catch (Exception ex)
            {
                log.LogError(null, ex,string.Format("error looking for cli action class '{0}'", action.CLIActionHandler.ClassName));
                throw new Exception(string.Format("error looking for cli action class '{0}'", action.CLIActionHandler.ClassName), ex);
            }

            if (_targetClass == null)
            {
                log.LogError((object)null, string.Format("could not find cli action class '{0}'", action.CLIActionHandler.ClassName));
                throw new Exception(string.Format("could not find cli action class '{0}'", action.CLIActionHandler.ClassName));
            }

            if (!typeof(ICLIEntityAction).IsAssignableFrom(_targetClass))
            {
                log.LogError((object)null, string.Format("cli action class '{0}' does not implements ICLIEntityAction", _targetClass));
                throw new Exception(string.Format("cli action class '{0}' does not implements ICLIEntityAction", _targetClass));
            }

            ICLIEntityAction cliAction;

            try
            {
                // This probe instance is used only for the Name check and GetUsage and is then
                // dropped; a null usage becomes "".
                cliAction = (ICLIEntityAction)Activator.CreateInstance(TargetClass);
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, string.Format("error instanciating action class '{0}'", _targetClass));
                throw new Exception(string.Format("error instanciating action class '{0}'", _targetClass), ex);
            }

            // The handler's own Name only has to be non-null; the command name below comes from
            // the action instead.
            if (cliAction.Name == null)
            {
                log.LogError((object)null, "the Name of the action is null");
                throw new Exception("the Name of the action is null");
            }

            // Command name is the action's Name, lower-cased with spaces removed, so "Link
            // Entity" becomes "linkentity", as for web form actions.
            _name = (action.Name ?? "").ToLower().Replace(" ", "");
            log.LogDebug(null, "calling GetUsage for cli action '{0}'", cliAction);
            _usage = cliAction.GetUsage() ?? "";

            _action = action;

            
        }
        public void Execute(Dictionary<string, Argument> args, System.IO.TextReader input, System.IO.TextWriter output)
        {

            // Login is checked before anything else, so an unauthenticated call creates no
            // handler.
            if (Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");

            ICLIEntityAction action;

            // A new handler is created per call, so no state set on one run's handler carries into
            // the next.
            try
            {
                action = (ICLIEntityAction)Activator.CreateInstance(TargetClass);
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, string.Format("error instanciating action class '{0}'", TargetClass));
                throw new Exception(string.Format("error instanciating action class '{0}'", TargetClass), ex);
            }

            log.LogDebug(null, "executing action '{0}' : setting UserContext '{1}'", action, Global.UserContext == null ? "<NULL>" : Global.UserContext.ToString());
            // The setters run in a fixed order (user context, entity action, entity id), and all
            // of them run before Execute.
            try
            {
                action.SetUserContext(Global.UserContext);
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error setting user context");
                throw new Exception("error setting user context", ex);
            }

            log.LogDebug(null, "executing action '{0}' : setting Action", action);
            try
            {
                action.SetEntityAction(_action);
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error setting action");
                throw new Exception("error setting action", ex);
            }

            try
            {
                // The selected entity takes precedence over the selected folder. For a folder, the
                // id is FolderID and the type name is the full name of Folder. With neither
                // selected, the handler gets a null id and type name.
                if (Global.CurrentEntity == null)
                {
                    if (Global.CurrentFolder == null)
                    {
                        log.LogDebug(null, "executing action '{0}' : no entity is selected. Setting null entity id and type name", action);
                        action.SetEntityID(null, null);
                    }
                    else
                    {
                        log.LogDebug(null, "executing action '{0}' : currentFolder = '{1}'", action, Global.CurrentFolder.FolderID ?? "<NULL>");
                        action.SetEntityID(Global.CurrentFolder.FolderID, typeof(Folder).FullName);
                    }
                }
                else
                {
                    log.LogDebug(null, "executing action '{0}' : entityId = '{1}', entityTypeName = '{2}'", action, Global.CurrentEntity.Id ?? "<NULL>", Global.CurrentEntity.TypeName ?? "<NULL>");
                    action.SetEntityID(Global.CurrentEntity.Id, Global.CurrentEntity.TypeName);
                }
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error setting entity id and typename");
                throw new Exception("error setting entity id and typename", ex);
            }

            log.LogDebug(null, "executing action '{0}' : executing action...", action);
            try
            {
                // Handler exceptions are wrapped too, so callers see "error executing action ..."
                // with the handler's exception as InnerException.
                action.Execute(args, input, output);
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, string.Format("error executing action '{0}'", action));
                throw new Exception(string.Format("error executing action '{0}'", action), ex);
            }
        }
        public string GetUsage()
        {
            return _usage;
        }
        public string Name
        {
            get { return _name; }
        }

        public Type TargetClass
        {
            get { return _targetClass; }
        }
    }

    class ChangePasswordCommand : BaseCommand
    {
        static TorveNor.Log log = new TorveNor.Log("LoginCommand");

        public override string Name
        {
            get { return "changepassword"; }
        }
        public override string GetUsage()
        {
            return "changepassword [-oldpass <password>] [-pass <password>]";
        }
        /// <summary>
        /// The new password is asked for first, then the old one; each comes from its switch when
        /// present, otherwise from a prompt. An empty value either way throws before the service
        /// call, which receives Global.UserContext as it stands. Nothing is printed on success.
        /// </summary>
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            string pass;
            if (args.ContainsKey("pass"))
                pass = args["pass"].Val;
            else
                pass = UIHelper.AskForString("password", input, output);
            if (string.IsNullOrEmpty(pass))
                throw new Exception("password was not specified");

            string oldpass;
            if (args.ContainsKey("oldpass"))
                oldpass = args["oldpass"].Val;
            else
                oldpass = UIHelper.AskForString("old password", input, output);
            if (string.IsNullOrEmpty(oldpass))
                throw new Exception("old password was not specified");

            ApiHelper.AccountService.ChangePassword(Global.UserContext, oldpass, pass);

        }
        
    }

}
