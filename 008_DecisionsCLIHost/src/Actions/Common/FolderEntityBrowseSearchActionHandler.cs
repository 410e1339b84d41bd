/*
 * Lets the user search folder entities by name from the console and pick one, which is then sent
 * back as the answer to the action. Execute prints the action's category and name, reads a search
 * string and runs SearchEntities, filtered by type or not. It looks up each hit's folder name to
 * build a label and hands the labelled list to UIHelper.PickFromList together with an EntityPick.
 * EntityPick gets the chosen item, writes its id, name and type into the action's entity data and
 * calls PickEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using Decisions.CLI.Host.Interfaces;

namespace Decisions.CLI.Host.Actions.Common
{
    class FolderEntityBrowseSearchActionHandler : BaseCommonAction<FolderEntityBrowseSearchAction>
    {
        private static Log log = new Log(nameof(FolderEntityBrowseSearchActionHandler));
        public override void Execute(Dictionary<string, Argument> args, System.IO.TextReader input, System.IO.TextWriter output)
        {

            // Category is optional; when it is null only the action name heads the prompt.
            if (this._entityAction.Category != null)
                output.WriteLine(this._entityAction.Category);
            output.WriteLine(this._entityAction.Name);

            string search = UIHelper.AskForString("Search based on Entity Name:", input, output);

            EntityHeaderData[] response;
            // A set PickEntityType narrows the search to that single entity type, while null
            // passes no type filter and searches across types; every other argument is the same in
            // both calls.
            if (this._entityAction.EntityData.PickEntityType != null)
            {
                response = ApiHelper.FolderService.SearchEntities(this._userContext, search, new []
                {
                    new EntityTypeInfo()
                    {
                        EntityTypeName = this._entityAction.EntityData.PickEntityType
                    }
                }, true, false, new DateTime?(), new DateTime?(), false, false, new DateTime?(), new DateTime?(),
                    null, null, new FolderSearchType?());
            }
            else
            {
                response = ApiHelper.FolderService.SearchEntities(this._userContext, search, null, true, false, new DateTime?(), new DateTime?(), false, false, new DateTime?(), new DateTime?(),
                    null, null, new FolderSearchType?());
            }

            var displayItems = new List<DisplayItem<EntityHeaderData>>();
            // Labels read "Name (Folder\ShortType)" for a generic search, so an entity Report of
            // short type Flow in folder Docs shows as "Report (Docs\Flow)", and as "Report (Docs)"
            // when the type is already fixed.
            foreach (EntityHeaderData item in response)
            {
                // Each result costs one GetByID call to fetch the name of the folder it lives in.
                string folderName = ApiHelper.FolderService.GetByID(this._userContext, item.FolderID).EntityName;
                // if using generic search - show type name
                if (this._entityAction.EntityData.PickEntityType == null)
                    displayItems.Add(new DisplayItem<EntityHeaderData>(item, item.EntityName + " ("+folderName+@"\"+ item.ShortTypeName + ")"));
                else
                {
                    displayItems.Add(new DisplayItem<EntityHeaderData>(item, item.EntityName + " ("+folderName+")"));
                }
            }

            // The EntityPick instance gets the user context, the action and the entity id, so it
            // can post the choice without going back to this handler.
            UIHelper.PickFromList<EntityHeaderData>(displayItems.ToArray(), new EntityPick(this._userContext, this._entityAction, this._entityId), null, "Pick Entity", input, output);
        }
        /// <summary>
        /// Receives the user's choice from PickFromList and sends it to the server as the picked
        /// entity.
        /// </summary>
        private class EntityPick : IPick<EntityHeaderData>
        {
            private FolderEntityBrowseSearchAction action;
            private AbstractUserContext userContext;
            private string entityID;
            /// <summary>
            /// Taken from action.EntityData in the constructor; Pick fills its pick fields before
            /// sending it.
            /// </summary>
            FolderEntityData entityBrowseData;

            public EntityPick(AbstractUserContext userContext, FolderEntityBrowseSearchAction action, string entityID)
            {
                this.userContext = userContext;
                this.action = action;
                this.entityID = entityID;
                this.entityBrowseData = action.EntityData;
            }
            
            public void Pick(DisplayItem<EntityHeaderData> item, System.IO.TextReader input, System.IO.TextWriter output)
            {
                // A null item means nothing was chosen: no server call is made and only the
                // command line is reset.
                if (item != null)
                {
                    try
                    {
                        // The id, name and full type name are set before PickEntity, so the call
                        // carries the chosen entity.
                        this.entityBrowseData.PickEntityID = item.Value.Id;
                        this.entityBrowseData.PickEntityName = item.Value.EntityName;
                        this.entityBrowseData.PickEntityType = item.Value.TypeName;
                        ApiHelper.CommonActionService.PickEntity(
                            this.userContext,
                            this.action.ActionUniqueName,
                            this.entityID,
                            this.entityBrowseData);
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and the command line reset before the exception is
                        // rethrown, matching the reset done on the normal path.
                        if (log.IsErrorEnabled)
                            log.LogError(null, ex, "error invoking portable action callback operation");
                        UIHelper.ResetCommandLine();
                        throw;
                    }
                    // The confirmation prints only after PickEntity returns without throwing.
                    output.WriteLine("you have selected item [{0}]", item.Text);
                }

                UIHelper.ResetCommandLine();
            }
        }
    }
}
