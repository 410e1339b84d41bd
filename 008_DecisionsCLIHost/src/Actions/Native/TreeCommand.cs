/*
 * Lists every folder reachable from the root folders as a path such as "/Root/Sub", with the
 * current folder marked. The user picks one by letter, and GotoCommand receives the chosen folder.
 * A logged-in context is required.
 */
using System;
using System.Collections.Generic;

using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.UI;

namespace Decisions.CLI.Host.Actions.Native
{
    class TreeCommand : ICommand
    {
        #region ICommand Members

        public string Name
        {
            get { return "tree"; }
        }

        public string GetUsage()
        {
            return "tree";
        }

        public void Execute(Dictionary<string, Argument> args, System.IO.TextReader input, System.IO.TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

            List<DisplayItem<Folder>> items = new List<DisplayItem<Folder>>();
            BuildTree(null, items, "", Global.CurrentFolder != null? Global.CurrentFolder.FolderID : null, input, output);

            IPick<Folder> pick = new GotoCommand();
            UIHelper.PickFromList(items.ToArray(), pick, "Type in the letter of the folder you want to select." , "select folder", input, output);
        }

        /// <summary>
        /// Walks depth-first, parent before children. Each folder is added with its full path, then
        /// its subfolders are fetched and appended after it. This makes one service call per
        /// folder, and the list reads top-down like a tree. current is null only on the first call,
        /// which fetches the root folders.
        /// </summary>
        private void BuildTree(Folder current, List<DisplayItem<Folder>> items, string path, string selectedFolderID, System.IO.TextReader input, System.IO.TextWriter output)
        {
            Folder[] folders = null;
            if (current == null)
                folders = ApiHelper.FolderService.GetRootFolders(Global.UserContext);
            else
                folders = ApiHelper.FolderService.GetSubFolders(Global.UserContext, current.FolderID);

            foreach (Folder folder in folders)
            {
                string folderPath = path + "/" + folder.EntityName;
                // The mark compares against the FolderID captured before the walk. With no current
                // folder that id is null.
                if (folder.FolderID == selectedFolderID)
                    items.Add(new DisplayItem<Folder>(folder, folderPath + " (Current)"));
                else
                    items.Add(new DisplayItem<Folder>(folder, folderPath));

                BuildTree(folder, items, folderPath, selectedFolderID, input, output);
            }
        }
        #endregion
    }
}
