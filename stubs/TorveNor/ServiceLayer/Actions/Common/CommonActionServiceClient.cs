// Stand-in for the platform's common-action service client: not the maker's code. It runs the
// portal's built-in action kinds against the stand-in store: each run is recorded as a row of the
// "actionruns" table ({ActionUniqueName, EntityId, Input}), a file given to an entity becomes its row
// in "entityfiles" ({EntityId, File}) that a download action gives back, a delete removes the
// entities from "entities"; headers and lookups answer from the folder service's tables.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Data.DataTypes;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Groups;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;
using FolderEntity = TorveNor.ServiceLayer.Services.Folder.Folder;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class ActionRun
    {
        public string ActionUniqueName { get; set; }
        public string EntityId { get; set; }
        public object Input { get; set; }
    }

    public partial class EntityFile
    {
        public string EntityId { get; set; }
        public FileData File { get; set; }
    }

    public partial class CommonActionServiceClient
    {
        private readonly FolderServiceClient folders = new FolderServiceClient();

        public ActionHeader[] GetGlobalActionHeaders(AbstractUserContext userContext, params EntityActionType[] actionTypes)
        {
            lock (PlatformStore.Sync)
                return folders.GetGlobalActions(userContext, actionTypes).Select(FolderServiceClient.Header).Select(h => { h.IsGlobal = true; return h; }).ToArray();
        }

        public ActionHeader[] GetActionHeadersForAnyEntity(AbstractUserContext userContext, EntityActionType[] actionTypes, string entityTypeName, string entityId)
        {
            lock (PlatformStore.Sync)
                return FolderServiceClient.Actions.Where(a => a.Action != null && (a.IsGlobal || a.EntityId == entityId || a.EntityId == null && a.EntityTypeName == entityTypeName)
                        && FolderServiceClient.OfActionTypes(a, actionTypes))
                    .Select(a =>
                    {
                        ActionHeader header = FolderServiceClient.Header(a.Action);
                        header.IsGlobal = a.IsGlobal;
                        header.EntityTypeIdentifier = a.EntityTypeName ?? entityTypeName;
                        header.EntityIds = new[] { a.EntityId ?? entityId };
                        return header;
                    }).ToArray();
        }

        public FolderEntity GetFolderByID(AbstractUserContext userContext, string folderId)
        {
            return folders.GetByID(userContext, folderId);
        }

        public EntitySearchReturn GetEntitiesForFolder(AbstractUserContext userContext, string folderId, EntityTypeInfo[] entityTypes, int maxCount)
        {
            return folders.GetEntitiesForFolder(userContext, folderId, entityTypes, maxCount);
        }

        /// <summary>The folder's designer elements (entities whose short type name is one of the element types).</summary>
        public EntitySearchReturn GetElementRegistrationEntitiesForFolder(AbstractUserContext userContext, string folderId, EntityTypeInfo[] entityTypes, ElementType[] elementTypes, int maxCount)
        {
            lock (PlatformStore.Sync)
                return new EntitySearchReturn
                {
                    EntityIdentifiers = FolderServiceClient.Entities.Where(e => e.FolderID == folderId && OfElementTypes(e, elementTypes)).Take(maxCount)
                        .Select(e => new EntityIdentifier { Id = e.Id, Name = e.EntityName }).ToArray()
                };
        }

        public EntityHeaderData[] SearchEntities(AbstractUserContext userContext, string searchText, EntityTypeInfo[] entityTypes, bool excludeHidden, bool searchDescription,
            DateTime? olderThan, DateTime? newerThan, bool createdByMe, bool lastUpdatedByMe, DateTime? updatedWithinDays, DateTime? notUpdatedWithinDays, string[] tags, string searchFolderId, FolderSearchType? folderSearchType)
        {
            return folders.SearchEntities(userContext, searchText, entityTypes, excludeHidden, searchDescription, olderThan, newerThan, createdByMe, lastUpdatedByMe,
                updatedWithinDays, notUpdatedWithinDays, tags, searchFolderId, folderSearchType);
        }

        public EntityHeaderData[] SearchConfigurations(AbstractUserContext userContext, string searchText, ElementType[] elementTypes)
        {
            lock (PlatformStore.Sync)
                return FolderServiceClient.Entities.Where(e => OfElementTypes(e, elementTypes) && FolderServiceClient.Matches(e.EntityName, searchText, QueryMatchType.Anywhere)).ToArray();
        }

        public void ProcessTitleDescriptionAndFileAction(AbstractUserContext userContext, string actionUniqueName, string entityId, TitleDescriptionAndFile input)
        {
            Run(userContext, actionUniqueName, entityId, input);
            if (input != null && input.File != null)
                KeepFile(entityId, input.File);
        }

        public void ProcessMultiTitleDescriptionAndFileAction(AbstractUserContext userContext, EntityAction[] actions, TitleDescriptionAndFile input)
        {
            foreach (EntityAction action in actions ?? new EntityAction[0])
                ProcessTitleDescriptionAndFileAction(userContext, action.ActionUniqueName, action.EntityId, input);
        }

        public void ProcessFileAction(AbstractUserContext userContext, string actionUniqueName, string entityId, FileData file)
        {
            Run(userContext, actionUniqueName, entityId, file == null ? null : file.FileName);
            if (file != null)
                KeepFile(entityId, file);
        }

        public FileData ProcessDownloadFileAction(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                Run(userContext, actionUniqueName, entityId, null);
                EntityFile file = PlatformStore.Table<EntityFile>("entityfiles").FirstOrDefault(f => f.EntityId == entityId);
                return file == null ? null : file.File;
            }
        }

        /// <summary>Files of the stand-in are held whole, never by reference: always null.</summary>
        public TorveNor.ServiceLayer.Services.FileReference.FileReference ProcessDownloadFileActionForFileReference(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            return null;
        }

        public void ProcessMultiTitleAndDescriptionAction(AbstractUserContext userContext, EntityAction[] actions, TitleAndDescription input) { RunAll(userContext, actions, input); }
        public void ProcessMultiTextAction(AbstractUserContext userContext, EntityAction[] actions, string text) { RunAll(userContext, actions, text); }
        public void ProcessMultiIntAction(AbstractUserContext userContext, EntityAction[] actions, int value) { RunAll(userContext, actions, value); }
        public void ProcessMultiConfirmAction(AbstractUserContext userContext, EntityAction[] actions) { RunAll(userContext, actions, true); }
        public void ProcessMultiConfirmGoToFolderAction(AbstractUserContext userContext, EntityAction[] actions) { RunAll(userContext, actions, true); }
        public void ProcessMultiApproveAction(AbstractUserContext userContext, EntityAction[] actions, string notes) { RunAll(userContext, actions, "Approved: " + notes); }
        public void ProcessMultiRejectAction(AbstractUserContext userContext, EntityAction[] actions, string notes) { RunAll(userContext, actions, "Rejected: " + notes); }
        public void SelectEntitiesAction(AbstractUserContext userContext, EntityAction[] actions, string selectedEntityId) { RunAll(userContext, actions, selectedEntityId); }
        public void MultiPickFolder(AbstractUserContext userContext, EntityAction[] actions, string folderId) { RunAll(userContext, actions, folderId); }

        public void MultiPickGroups(AbstractUserContext userContext, EntityAction[] actions, Group[] groups)
        {
            RunAll(userContext, actions, (groups ?? new Group[0]).Select(g => g.GroupId).ToArray());
        }

        public void PickGroups(AbstractUserContext userContext, string actionUniqueName, string entityId, Group[] groups)
        {
            Run(userContext, actionUniqueName, entityId, (groups ?? new Group[0]).Select(g => g.GroupId).ToArray());
        }

        public void PickAccounts(AbstractUserContext userContext, string actionUniqueName, string entityId, Account[] accounts)
        {
            Run(userContext, actionUniqueName, entityId, (accounts ?? new Account[0]).Select(a => a.AccountID).ToArray());
        }

        /// <summary>Deletes the entities the actions name.</summary>
        public void DeleteMultiEntityAction(AbstractUserContext userContext, EntityAction[] actions)
        {
            lock (PlatformStore.Sync)
            {
                RunAll(userContext, actions, null);
                var ids = (actions ?? new EntityAction[0]).Select(a => a.EntityId).ToList();
                FolderServiceClient.Entities.RemoveAll(e => ids.Contains(e.Id));
                PlatformStore.Save("entities");
            }
        }

        private static void RunAll(AbstractUserContext userContext, EntityAction[] actions, object input)
        {
            foreach (EntityAction action in actions ?? new EntityAction[0])
                Run(userContext, action.ActionUniqueName, action.EntityId, input);
        }

        /// <summary>Records a run of an action the server offers; an unknown action is refused.</summary>
        private static void Run(AbstractUserContext userContext, string actionUniqueName, string entityId, object input)
        {
            lock (PlatformStore.Sync)
            {
                if (!FolderServiceClient.Actions.Any(a => a.Action != null && a.Action.ActionUniqueName == actionUniqueName))
                    throw new ArgumentException("No action " + actionUniqueName);
                PlatformStore.Table<ActionRun>("actionruns").Add(new ActionRun { ActionUniqueName = actionUniqueName, EntityId = entityId, Input = input });
                PlatformStore.Save("actionruns");
            }
        }

        private static void KeepFile(string entityId, FileData file)
        {
            lock (PlatformStore.Sync)
            {
                var files = PlatformStore.Table<EntityFile>("entityfiles");
                files.RemoveAll(f => f.EntityId == entityId);
                files.Add(new EntityFile { EntityId = entityId, File = file });
                PlatformStore.Save("entityfiles");
            }
        }

        private static bool OfElementTypes(EntityHeaderData entity, ElementType[] elementTypes)
        {
            return elementTypes != null && elementTypes.Any(t => t.ToString() == entity.ShortTypeName);
        }
    }
}
