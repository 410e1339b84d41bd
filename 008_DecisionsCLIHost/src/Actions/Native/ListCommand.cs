/*
 * Drives a two-step menu over the current folder. `Execute` lists the folder's entities, filtered
 * by `Global.CurrentEntityTypeFilter` when it is set, and offers them for picking. A picked entity
 * becomes `Global.CurrentEntity`, and its View and Edit actions are offered as a second list. A
 * picked action is run by a CLI or web-form entity action command, depending on which handler it
 * has. Both lists pass this object as the pick target, so control returns through the matching
 * `Pick` overload at each step. `Execute` needs a logged-in context and a current folder set
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Decisions.CLI.Host.Implementations;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;

using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer;

using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;

namespace Decisions.CLI.Host.Actions.Native
{
    class ListCommand : BaseCommand, IPick<EntityHeaderData> , IPick<BaseActionType>
    {
        #region ICommand Members

        public override string Name
        {
            get { return "list"; }
        }

        public override string GetUsage()
        {
            return "list";
        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

            if (Global.CurrentFolder == null)
                throw new Exception("no folder has been selected.");

            var entities = new List<EntityHeaderData>();
            
            // All entities of the current folder are fetched in one call, and the filtering is
            // done locally.
            foreach (var entityheader in ApiHelper.FolderService.GetAllEntities(Global.UserContext, Global.CurrentFolder.FolderID))
            {
                // A null filter keeps everything. Otherwise the type names must match exactly. For
                // example, a filter chosen through `listentitytypes` keeps only entities with that
                // `TypeName`.
                if (Global.CurrentEntityTypeFilter == null || entityheader.TypeName == Global.CurrentEntityTypeFilter)
                    entities.Add(entityheader);
            }

            output.WriteLine("Items in [{0}]", Global.CurrentFolder.EntityName);
            output.WriteLine();
            
            // Passing `this` routes the user's choice to the `EntityHeaderData` overload of
            // `Pick`. An empty folder yields an empty array.
            UIHelper.PickFromList(entities.ToArray(), "EntityName", this, "Type in the letter of the entity that you want to select.  Hit enter to exit selection", "pick entity", input, output);

        }

        #endregion

        #region IPick<EntityHeaderData> Members

        public void Pick( DisplayItem<EntityHeaderData> item, TextReader input, TextWriter output)
        {
            // A null item means the user exited the list. The prompt is reset and the current
            // entity is left as it was.
            if (item == null)
                UIHelper.ResetCommandLine();
            else
            {
                if( Global.UserContext == null)
                    throw new Exception("user context must be set");

                if( Global.CurrentFolder == null)
                    throw new Exception("current folder must be set");

                // The entity is stored before the actions are fetched, so `selected` can reopen
                // this menu later.
                Global.CurrentEntity = item.Value;

                output.WriteLine("you have selected [{0}]", item.Text);

                // Only View and Edit actions are requested, looked up by the entity's type name
                // and id.
                var actions = ApiHelper.FolderService.GetActionsForAnyEntity(
                    Global.UserContext, 
                    new EntityActionType[] { EntityActionType.View, EntityActionType.Edit }, 
                    Global.CurrentEntity.TypeName, 
                    Global.CurrentEntity.Id);

                output.WriteLine();
                output.WriteLine("Actions");
                output.WriteLine();

                // The same object is the pick target again, so the chosen action arrives at the
                // `BaseActionType` overload.
                UIHelper.PickFromList(
                    actions, 
                    "Name", 
                    this, 
                    "Type in the letter of the action you want to invoke.  Hit enter to exit.", 
                    "select action", 
                    input, 
                    output);
            }
        }

        #endregion

        #region IPick<BaseActionType> Members

        public void Pick(DisplayItem<BaseActionType> item, TextReader input, TextWriter output)
        {
            // Resetting first means the prompt is restored even when one of the checks below
            // throws.
            UIHelper.ResetCommandLine();

            if( item != null){

                if( item.Value == null )
                    throw new System.ArgumentException("item.Value cannot be null", "item");

                if (Global.UserContext == null)
                    throw new Exception("user context must be set");

                if (Global.CurrentFolder == null)
                    throw new Exception("current folder must be set");

                if (Global.CurrentEntity == null)
                    throw new Exception("current entity must be set");

                // When an action has both handlers, the CLI handler wins. Each command is run with
                // an empty argument dictionary.
                if (item.Value.CLIActionHandler != null)
                {
                    var cmd = new CLIEntityActionCommand(item.Value);
                    cmd.Execute(new Dictionary<string, Argument>(), input, output);
                }
                else if (item.Value.WebFormActionHandler != null)
                {
                    var cmd = new WebFormEntityActionCommand(item.Value);
                    cmd.Execute(new Dictionary<string, Argument>(), input, output);  
                } else
                    throw new NotSupportedException(String.Format("action '{0}' has no handler supported", item.Value.Name ?? ""));


            }

        }

        #endregion
    }
}
