/*
 * Sets the current folder in `Global`, either from a `-folder` path typed by the user or from an
 * item the user picked in a folder list. `Execute` requires a logged-in context and resolves the
 * path through the folder service. `Pick` stores the chosen folder. Either way, later commands
 * such as `list` and `listentitytypes` read the folder that is stored.
 */
using System;
using System.IO;

using Decisions.CLI.Host.Implementations;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;

using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.Host.Utilities;
using System.Collections.Generic;
using Decisions.CLI.Host.Interfaces;

namespace Decisions.CLI.Host.Actions.Native
{
    class GotoCommand : BaseCommand, IPick<Folder>
    {
        #region ICommand Members

        public override string Name
        {
            get { return "goto"; }
        }

        public override string GetUsage()
        {
            return "goto -folder <folder path>";
        }

        public override void Execute(Dictionary<String, Argument> args, TextReader input, TextWriter output)
        {
            // The context is checked first because it is passed to the folder lookup below.
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

            if (!args.ContainsKey("folder") || args["folder"] == null)
                throw new Exception("folder path was not specified");

            String sFolderPath = args["folder"].Val;

            var folder = ApiHelper.FolderService.GetFolderByPath(Global.UserContext, sFolderPath);
            // A null result from the lookup is the only case treated as "path does not exist". The
            // current folder is left unchanged.
            if (folder == null)
                throw new Exception("folder path does not exist");

            Global.CurrentFolder = folder;

            output.WriteLine("current {0}", sFolderPath);
        }
        #endregion

        #region IPick<Folder> Members

        public void Pick(DisplayItem<Folder> item, TextReader input, TextWriter output)
        {
            // A null item means the user left the selection without choosing, and the previous
            // current folder stays.
            if (item != null) // selected
            {
                Global.CurrentFolder = item.Value;
                output.WriteLine();
                output.WriteLine("You have selected [{0}].  To see items in folder type in list or listbytype at prompt", item.Text);
                output.WriteLine();
            }
            // The reset happens whether or not anything was picked, so the prompt always returns
            // to normal after a pick.
            UIHelper.ResetCommandLine(); // pick started command and has ended
        }

        #endregion
    }
}
