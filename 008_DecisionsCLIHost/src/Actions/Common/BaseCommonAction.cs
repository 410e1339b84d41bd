/*
 * Turns each kind of server-defined common action into an interactive console handler. A caller
 * first gives a handler its action, its entity id and class name, and its user context through the
 * setters, then calls Execute. Execute reads answers from the input reader, writes prompts to the
 * output writer and sends the outcome to ApiHelper.CommonActionService. The add and edit handlers
 * instead register a context key and launch an EntityEdit.aspx URL under Settings.SiteUrl. The
 * list editor installs its own command line, whose add, edit and remove commands share one working
 * copy of the list until an empty line submits it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.Host.Utilities;
using TorveNor;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Data.DataTypes;
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.Host.Implementations;
using System.Web;


namespace Decisions.CLI.Host.Actions.Common
{
    /// <summary>
    /// Generic base that fixes which action type a handler accepts. The setters store state in
    /// protected fields that Execute reads later, so the setters must run before Execute for every
    /// field that handler's Execute uses.
    /// </summary>
    abstract class BaseCommonAction<T> : ICLIEntityAction where T: BaseActionType
    {
        protected T _entityAction;
        protected string _entityId;
        protected string _entityClassName;
        protected AbstractUserContext _userContext;

        public abstract void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output);

        public virtual void SetEntityAction(BaseActionType action)
        {
            if (action == null) throw new ArgumentNullException("action");
            // Rejects any action that is not a T, so a handler given the wrong action type fails
            // here rather than with an invalid cast later in Execute.
            if (!(action is T)) throw new ArgumentException(string.Format("action type must be '{0}'", typeof(T)), "action");
            _entityAction = (T)action;
        }

        public virtual void SetEntityID(string entityId, string entityClassName)
        {
            _entityId = entityId;
            _entityClassName = entityClassName;
        }

        public virtual void SetUserContext(AbstractUserContext userContext)
        {
            _userContext = userContext;
        }

        public virtual string Name
        {
            get 
            {
                // Derived from the action type's name, not from the handler's own name. For
                // example, AddEntityAction gives "addentityaction".
                return typeof(T).Name.ToLower().Replace(" ", "");
            }
        }

        public virtual string GetUsage()
        {
            // Empty by default. None of the handlers here override it.
            return string.Empty;
        }
    }


    /// <summary>
    /// Opens the browser-based entity editor to create a new entity, and accepts only folders as
    /// the target entity.
    /// </summary>
    class AddEntityActionHandler : BaseCommonAction<AddEntityAction>
    {
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            // The server returns a context key tied to this user, action and folder. The key is
            // URL-encoded so that any reserved characters in it survive in the query string.
            string key = ApiHelper.CommonActionService.RegisterAddEntityActionContextID(_userContext,
                _entityAction.ActionUniqueName,_entityId);
            
            string url = string.Format("{0}/EntityEdit.aspx?contextId={1}",Settings.SiteUrl ,HttpUtility.UrlEncode(key));
            UIHelper.LaunchUrl(url, input, output);
        }

        public override void SetEntityID(string entityId, string entityClassName)
        {
            if (entityClassName == null) throw new ArgumentNullException("entityClassName");
            if (entityId == null) throw new ArgumentNullException("entityId");

            // Matches the exact full type name of Folder. Both null checks and this check run
            // before the base setter, so a rejected id or class name is never stored.
            if (entityClassName != typeof(Folder).FullName)
                throw new ArgumentException("AddEntityAction can only be executed on folders");

            base.SetEntityID(entityId, entityClassName);
        }
    }

    /// <summary>
    /// Asks the user to approve or reject, collecting notes first when the action asks for them,
    /// and sends the choice to the server.
    /// </summary>
    class ApproveRejectActionHandler : BaseCommonAction<ApproveRejectAction>
    {
        private static Log log = new Log("ApproveRejectActionHandler");
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            //Create options
            char approveOpt = _entityAction.ApproveButtonLabel[0];
            // Each option key is the first character of its button label, so an empty label throws
            // IndexOutOfRangeException before any prompt appears.
            char rejctionOpt = _entityAction.RejectButtonLabel[0];

            //Avoid same option for approve, reject
            if (approveOpt == rejctionOpt)
            {
                // Fallback used when both labels start with the same character. For example,
                // "Accept" and "Abort" both give 'A', so the keys become 'a' and 'r'. The
                // comparison is case-sensitive, so 'A' and 'a' count as different keys.
                approveOpt = 'a';
                rejctionOpt = 'r';
            }
            Option approveOption = new Option(approveOpt,_entityAction.ApproveButtonLabel);
            Option rejctionOption = new Option(rejctionOpt,_entityAction.RejectButtonLabel);

            //Start ask component
            output.WriteLine(_entityAction.Title);
            // Starts empty so that, when notes are not asked for, the service receives an empty
            // string rather than null.
            string notes = "";
            Option line = null;
            if (_entityAction.AskForNotes)
            {
                notes = UIHelper.AskForString("notes", input, output);
                
            }
            output.WriteLine();
            // The branches below compare the result by reference with the two Option instances
            // built above. A null result skips to the else and ends Execute without calling the
            // server.
            line = UIHelper.AskForOption(_entityAction.Label, new Option[] { approveOption, rejctionOption}, input, output);

            if (line != null)
            {
                // Required notes are enforced when the notes answer is null or an empty string.
                if (_entityAction.AskForNotes && string.IsNullOrEmpty(notes))
                {
                    // Example: AskForNotes is true, RequireRejectNotes is true and the notes
                    // answer is empty. Choosing reject prints the message and returns. Choosing
                    // approve continues when RequireApproveNotes is false.
                    if ((line == approveOption && _entityAction.RequireApproveNotes) ||
                        (line == rejctionOption && _entityAction.RequireRejectNotes))
                    {
                        output.WriteLine("notes are required.");
                        return;
                    }
                }
            }
            else return;

            if (line == approveOption)
            {
                try
                {
                    // A failure is logged and then rethrown with a bare throw, which keeps the
                    // original stack trace for the caller.
                    ApiHelper.CommonActionService.ProcessApproveAction(_userContext, _entityAction.ActionUniqueName, _entityId, notes);
                }
                catch (Exception e)
                {
                    if (log.IsErrorEnabled) log.LogError(null,e, "error invoking approve callback operation");
                    throw;
                }
            }
            else if (line == rejctionOption)
            {
                try
                {
                    ApiHelper.CommonActionService.ProcessRejectAction(_userContext, _entityAction.ActionUniqueName, _entityId, notes);
                }
                catch (Exception e)
                {
                    if (log.IsErrorEnabled) log.LogError(null, e, "error invoking reject callback operation");
                    throw;
                }
            }
            else
                throw new Exception("invalid option");
        }
    }

    /// <summary>
    /// Asks for confirmation using the action's button labels. Only the confirm choice calls the
    /// server; the other choice, or a null answer, ends Execute silently.
    /// </summary>
    class ConfirmActionHandler : BaseCommonAction<ConfirmAction>
    {
        private static Log log = new Log("ConfirmActionHandler");
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            char confirmOption = _entityAction.ConfirmButtonLabel[0];
            char nonConfirmOption = _entityAction.NonConfirmButtonLabel[0];
            if (confirmOption == nonConfirmOption)
            {
                // Same collision fallback as approve/reject, but with 'y' and 'n'.
                confirmOption = 'y';
                nonConfirmOption = 'n';
            }
            Option confirmOpt = new Option(confirmOption, _entityAction.ConfirmButtonLabel);
            Option notConfirmOpt = new Option(nonConfirmOption, _entityAction.NonConfirmButtonLabel);
            output.WriteLine(_entityAction.Title);
            output.WriteLine();
            Option line = UIHelper.AskForOption(_entityAction.Label, new Option[] { confirmOpt, notConfirmOpt }, input, output);
            if (line == confirmOpt)
            {
                try
                {
                    ApiHelper.CommonActionService.ProcessConfirmAction(_userContext, _entityAction.ActionUniqueName, _entityId);
                }
                catch (Exception e)
                {
                    if(log.IsErrorEnabled) log.LogError(null,e,"error invoking confirm callback operation");
                    throw;
                }
            }
            
        }
    }

    /// <summary>
    /// Shows the entity's id and type and asks before calling the delete service.
    /// </summary>
    class DeleteEntityActionHandler : BaseCommonAction<DeleteEntityAction>
    {
        private static Log log = new Log("DeleteEntityActionHandler");
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine("=== Entity info ===");
            output.WriteLine("Entity ID     : {0}", _entityId);
            output.WriteLine("Entity Type   : {0}", _entityClassName);
            output.WriteLine();

            output.Write("Delete the entity? (Y/N): ");
            string res = input.ReadLine();
            // Any answer whose lower-cased form starts with 'y' counts as yes, so "Y", "yes" and
            // "yep" all delete. An empty line or any other answer leaves the entity alone.
            if (res.ToLower().StartsWith("y"))
            {
                try
                {
                    ApiHelper.CommonActionService.DeleteEntityAction(_userContext,_entityAction.ActionUniqueName,_entityId);
                }
                catch(Exception e)
                {
                    if (log.IsErrorEnabled) log.LogError(null, e, "Error invoking DeleteEntity operation");
                    // Unlike the other handlers, this one wraps the failure in a new exception
                    // with a fixed message and keeps the original as InnerException.
                    throw new Exception("Error invoking DeleteEntity operation",e);
                }
            }
        }
    }

    /// <summary>
    /// Runs the action on the server and prints the string it returns after a blank line.
    /// </summary>
    class DisplayMethodReturnActionHandler : BaseCommonAction<DisplayMethodReturnAction>
    {
        private static Log log = new Log("DisplayMethodReturnActionHandler");
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            string result = null;
            try
            {
                result = ApiHelper.CommonActionService.ProcessDisplayMethodReturnAction(_userContext, _entityAction.ActionUniqueName, _entityId);
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled) log.LogError(null,e,"error invoking ProcessDisplayMethodReturnAction operation");
                throw;
            }
            output.WriteLine();
            output.WriteLine(result);
        }
    }

    class DisplayStringActionHandler : BaseCommonAction<DisplayStringAction>
    {
        /// <summary>
        /// Prints the text carried by the action itself, without calling the server.
        /// </summary>
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine();
            output.WriteLine(_entityAction.Text);
        }
    }

    class DownloadFileActionHandler : BaseCommonAction<DownloadFileAction>
    {
        private static Log log = new Log("DownloadFileActionHandler");
        /// <summary>
        /// Uses integer division, so sizes round down. For example, 1536 gives "1 KB", and
        /// 5,000,000 gives "4 MB" because 5,000,000 / 1,048,576 is about 4.77. 1048576 is 1024 *
        /// 1024.
        /// </summary>
        private string GetSizeString(long size)
        {
            if (size < 1024)
                return string.Format("{0} bytes", size);
            else if (size < 1048576)
                return string.Format("{0} KB", size / 1024);
            else
                return string.Format("{0} MB", size / 1048576);
        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            string dirPath = UIHelper.AskForString("download Directory Path", input, output);
            
            // A null answer cancels quietly, while a blank or whitespace-only answer throws.
            if(dirPath == null) return;

            if (dirPath.Trim() == string.Empty)
                throw new Exception("directory path cannot be empty");

            string fName;
            // Asks for a file name only when the action has no file info or that info has no name.
            if (_entityAction.FileInfo == null || _entityAction.FileInfo.FileName == null)
            {
                fName = UIHelper.AskForString("filename", input, output);
            }
            else
            {
                fName = _entityAction.FileInfo.FileName;
            }

            // If fName is itself a rooted path, Path.Combine returns it unchanged and drops
            // dirPath.
            string fullPath = Path.Combine(dirPath, fName);
            // Stops when the target path is an existing directory, because a file cannot be
            // written in its place.
            if (Directory.Exists(fullPath))
            {
                output.WriteLine("a directory at '{0}' already exist", fullPath);
                return;
            }

            if (File.Exists(fullPath))
            {
                // An existing file is replaced only after an explicit yes; any other answer ends
                // the download before the server is called.
                if (!UIHelper.YesNoQuestion("file " + fName + " already exists in the directory selected. Do you want to override ?", input, output))
                    return;
            }

            // The size is shown only when file info exists. It comes from FileInfo.Length, not
            // from the downloaded bytes.
            if (_entityAction.FileInfo != null)
                output.WriteLine("downloading {0} ({1})...", fName, GetSizeString(_entityAction.FileInfo.Length));
            else
                output.WriteLine("downloading {0}...", fName);

            FileData fileData = null;
            try
            {
                fileData = ApiHelper.CommonActionService.ProcessDownloadFileAction(_userContext, _entityAction.ActionUniqueName, _entityId);
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled) log.LogError(null,e,"error invoking downloadfile operation");
                throw;
            }
            // Runs only after the service call has succeeded, so a failed call leaves an existing
            // file untouched. WriteAllBytes creates the file or truncates the existing one.
            File.WriteAllBytes(fullPath, fileData.Contents);

            output.WriteLine("download complete successfully.");
        }
    }

    /// <summary>
    /// Same browser flow as the add handler, but it registers an edit context for an existing
    /// entity and does not restrict the class name.
    /// </summary>
    class EditEntityActionHandler : BaseCommonAction<EditEntityAction>
    {
        private static Log log = new Log("ApproveRejectActionHandler");
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            string key = ApiHelper.CommonActionService.RegisterEditEntityActionContextID(_userContext,
                _entityAction.ActionUniqueName,_entityId);

            string url = string.Format("{0}/EntityEdit.aspx?contextId={1}", Settings.SiteUrl, HttpUtility.UrlEncode(key));
            UIHelper.LaunchUrl(url, input, output);
        }
    }

    class EditListActionHandler : BaseCommonAction<EditListAction>
    {
        private static Log log = new Log("EditListActionHandler");
        /// <summary>
        /// Returns as soon as the new command line is installed. The actual editing and the final
        /// submit happen later, as the user enters each line at the "list command" prompt.
        /// </summary>
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (_entityAction.CurrentList == null) throw new Exception("list cannot be null");

            output.WriteLine("Current list :");
            UIHelper.ShowItemsList(_entityAction.CurrentList, false, output);
            output.WriteLine();
            output.WriteLine("select a command to edit list (add, remove, edit). Hit Enter to confirm list.");
            
            // The command line copies CurrentList, so the action's own list is not changed while
            // the user edits.
            ICommandLine cmdline = new EditListCommandLine(_userContext,_entityAction,_entityId);
            
           
            UIHelper.SetCurrentCommandLine(cmdline);
        }

        /// <summary>
        /// Command line that is active during list editing. Its add, edit and remove commands all
        /// hold the same sourceList instance, so each change is visible to the others and to the
        /// final submit.
        /// </summary>
        class EditListCommandLine : CustomCommandLine
        {
            AbstractUserContext userContext;
            EditListAction action;
            string entityID;
            List<string> sourceList;

            public EditListCommandLine(AbstractUserContext userContext, EditListAction action,string entityID)
                : base(new ICommand[] { })
            {
                sourceList = new List<string>(action.CurrentList);
                this.userContext = userContext;
                this.action = action;
                this.entityID = entityID;
                // Set after sourceList exists, because each command needs the list. The base
                // constructor only received an empty array, which passes its null check.
                commands = new ICommand[] { new AddCommand(sourceList), new EditCommand(sourceList), new RemoveCommand(sourceList) };
            }

            public override string Prompt
            {
                get
                {
                    return "list command";
                }
            }

            public override void Execute(string line, TextReader input, TextWriter output)
            {
                // An empty line means submit: it prints the final list, sends it to the server and
                // resets the command line. Any other line is parsed by the base class, which can
                // also reach the global and entity commands.
                if(line == string.Empty)
                {
                    DisplayList(output);
                    try
                    {
                        ApiHelper.CommonActionService.ProcessEditListAction(userContext, action.ActionUniqueName, entityID, sourceList.ToArray());
                    }
                    catch (Exception e)
                    {
                        if (log.IsErrorEnabled) log.LogError(null, e, "error invoking portable action callback operation");
                        // Resets before rethrowing, so a failed submit does not leave the user
                        // stuck in list-edit mode.
                        UIHelper.ResetCommandLine();
                        throw;
                    }
                    UIHelper.ResetCommandLine();
                    
                }else
                {
                    base.Execute(line, input, output);
                }
            }

           

            private void DisplayList(TextWriter output)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string item in sourceList)
                {
                    sb.AppendFormat("{0}, ",item);
                }
                // Trims the trailing ", " left by the loop. For example, ["a","b"] builds "a, b, "
                // and becomes "a, b". An empty list skips the trim and prints "current list []".
                if(sourceList.Count >0)
                    sb.Remove(sb.Length-2,2);
                output.WriteLine("current list [{0}]" ,sb);
            }
        }

        /// <summary>
        /// Appends one value to the shared list and redraws it. A null or empty answer adds
        /// nothing.
        /// </summary>
        class AddCommand : ICommand
        {
            List<string> sourcelist;

            public AddCommand(List<string> list)
            {
                this.sourcelist = list;
            }

            public string Name
            {
                get { return "add"; }
            }

            public string GetUsage()
            {
                return "add";
            }

            public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
            {
                string value = UIHelper.AskForString("new value", input, output);
                if(!string.IsNullOrEmpty(value))
                {
                    sourcelist.Add(value);
                    output.WriteLine();
                    output.WriteLine("Current list:");
                    UIHelper.ShowItemsList(sourcelist.ToArray(), false, output);
                }
            }

        }

        class RemoveCommand : ICommand
        {
            List<string> sourcelist;

            public RemoveCommand(List<string> list)
            {
                this.sourcelist = list;
            }

            public string Name
            {
                get { return "remove"; }
            }

            public string GetUsage()
            {
                return "remove";
            }

            public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
            {
                // Builds one display item per entry in list order, pairing the position, as a
                // string, with the entry's text.
                List<DisplayItem<string>> items = new List<DisplayItem<string>>();
                for (int i = 0; i < sourcelist.Count; i++)
                {
                    items.Add(new DisplayItem<string>(i.ToString(), sourcelist[i]));
                }
                UIHelper.PickFromList(items.ToArray(), new RemovePick(sourcelist), "Type in the letter of the item that you want to remove.  Hit enter to exit selection.", null, input, output);
            }

            class RemovePick : IPick<string>
            {
                private List<string> sourcelist;

                public RemovePick(List<string> list)
                {
                    this.sourcelist = list;
                }

                public void Pick(Decisions.CLI.Host.Utilities.DisplayItem<string> item, TextReader input, TextWriter output)
                {
                    if(item != null)
                    {
                        // Turns the picked item's Value back into a list position, so this relies
                        // on Value holding the index string built by RemoveCommand.
                        int index = int.Parse(item.Value);
                        // RemoveAt shifts every later entry down by one, so the list is redrawn to
                        // show the new positions.
                        sourcelist.RemoveAt(index);
                        output.WriteLine();
                        output.WriteLine("Current list:");
                        UIHelper.ShowItemsList(sourcelist.ToArray(), false, output);
                    }
                    // Runs whether or not an item was picked, so leaving the selection with Enter
                    // also returns to the previous command line.
                    UIHelper.RestorePreviousCommandLine();
                }


            }
        }

        class EditCommand : ICommand
        {
            List<string> sourcelist;

            public EditCommand(List<string> list)
            {
                this.sourcelist = list;
            }

            public string Name
            {
                get { return "edit"; }
            }

            public string GetUsage()
            {
                return "edit";
            }

            public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
            {
                List<DisplayItem<string>> items = new List<DisplayItem<string>>();
                for (int i = 0; i < sourcelist.Count; i++)
                {
                    items.Add(new DisplayItem<string>(i.ToString(), sourcelist[i]));
                }
                UIHelper.PickFromList(items.ToArray(), new EditPick(sourcelist), "Type in the letter of the item that you want to edit.  Hit enter to exit selection.", null, input, output);
            }

            class EditPick : IPick<string>
            {
                private List<string> sourcelist;

                public EditPick(List<string> list)
                {
                    this.sourcelist = list;
                }

                public void Pick(Decisions.CLI.Host.Utilities.DisplayItem<string> item, TextReader input, TextWriter output)
                {
                    if (item != null)
                    {
                        int index = int.Parse(item.Value);
                        // The current text is passed along with the prompt. Whatever comes back
                        // replaces the entry, even an empty string, whereas add ignores empty
                        // answers.
                        string value = UIHelper.AskForString("edit value", sourcelist[index], input, output);
                        sourcelist[index] = value;
                        output.WriteLine();
                        output.WriteLine("Current list:");
                        UIHelper.ShowItemsList(sourcelist.ToArray(), false, output);
                    }
                    UIHelper.RestorePreviousCommandLine();
                }


            }
        }
    }
    
}
