// Stand-in for the platform's common-action service client: not the maker's code. The client
// reports here what the user answered to an action; the answer is kept on the action in the table
// "actions" of TorveNor.StandIn.PlatformStore (as its current answer or selection, its file or its
// outcome), so that the next time the action is offered it shows the answer given. The runs of the
// portal's multi-entity and pick actions are recorded as rows of the "actionruns" table
// ({ActionUniqueName, EntityId, Input}); headers and lookups answer from the folder service's tables.
using System;
using System.Linq;
using TorveNor.Data.DataTypes;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Actions;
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

    public partial class CommonActionServiceClient : TorveNor.StandIn.StandInServiceClient
    {
        private readonly FolderServiceClient folders = new FolderServiceClient();

        /// <summary>The stored action of that name offered by the entity (or globally).</summary>
        private static StoredAction Find(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            Authentication.AccountIDFor(userContext);
            StoredAction row = PlatformStore.Table<StoredAction>("actions").FirstOrDefault(a => a.Action.ActionUniqueName == actionUniqueName
                && (entityId == null || a.EntityID == null || a.EntityID == entityId));
            if (row == null)
                throw new InvalidOperationException("unknown action " + actionUniqueName);
            return row;
        }

        private static void Change(AbstractUserContext userContext, string actionUniqueName, string entityId, Action<StoredAction> change)
        {
            lock (PlatformStore.Sync)
            {
                change(Find(userContext, actionUniqueName, entityId));
                PlatformStore.Save("actions");
            }
        }

        private static void Answer<T>(AbstractUserContext userContext, string actionUniqueName, string entityId, Action<T> change) where T : BaseActionType
        {
            Change(userContext, actionUniqueName, entityId, row => change((T)row.Action));
        }

        private static string RegisterContext(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                Find(userContext, actionUniqueName, entityId);
                var context = new ActionContext { ContextID = Guid.NewGuid().ToString("N"), ActionUniqueName = actionUniqueName, EntityID = entityId };
                PlatformStore.Table<ActionContext>("actioncontexts").Add(context);
                PlatformStore.Save("actioncontexts");
                return context.ContextID;
            }
        }

        public string RegisterAddEntityActionContextID(AbstractUserContext userContext, string actionUniqueName, string entityId) { return RegisterContext(userContext, actionUniqueName, entityId); }
        public string RegisterEditEntityActionContextID(AbstractUserContext userContext, string actionUniqueName, string entityId) { return RegisterContext(userContext, actionUniqueName, entityId); }
        public string RegisterEditObjectActionContextID(AbstractUserContext userContext, string actionUniqueName) { return RegisterContext(userContext, actionUniqueName, null); }

        public void ProcessApproveAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string notes) { Change(userContext, actionUniqueName, entityId, a => a.Outcome = "approved: " + notes); }
        public void ProcessRejectAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string notes) { Change(userContext, actionUniqueName, entityId, a => a.Outcome = "rejected: " + notes); }
        public void ProcessConfirmAction(AbstractUserContext userContext, string actionUniqueName, string entityId) { Change(userContext, actionUniqueName, entityId, a => a.Outcome = "confirmed"); }
        public void ProcessSimpleAction(AbstractUserContext userContext, string actionUniqueName, string entityId) { Change(userContext, actionUniqueName, entityId, a => a.Outcome = "run"); }

        /// <summary>Removes the entity (or folder) with its actions.</summary>
        public void DeleteEntityAction(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                Find(userContext, actionUniqueName, entityId);
                PlatformStore.Table<EntityHeaderData>("entities").RemoveAll(e => e.Id == entityId);
                PlatformStore.Table<Folder>("folders").RemoveAll(f => f.FolderID == entityId);
                PlatformStore.Table<StoredAction>("actions").RemoveAll(a => a.EntityID == entityId);
                PlatformStore.Save("entities");
                PlatformStore.Save("folders");
                PlatformStore.Save("actions");
            }
        }

        /// <summary>What the entity's description method returns: its name and type.</summary>
        public string ProcessDisplayMethodReturnAction(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                Find(userContext, actionUniqueName, entityId);
                EntityHeaderData entity = PlatformStore.Table<EntityHeaderData>("entities").FirstOrDefault(e => e.Id == entityId);
                if (entity != null)
                    return string.Format("{0} ({1})", entity.EntityName, entity.TypeName);
                Folder folder = PlatformStore.Table<Folder>("folders").FirstOrDefault(f => f.FolderID == entityId);
                return folder == null ? null : string.Format("{0} ({1})", folder.EntityName, typeof(Folder).FullName);
            }
        }

        public FileData ProcessDownloadFileAction(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                FileData file = Find(userContext, actionUniqueName, entityId).File;
                if (file == null)
                    throw new InvalidOperationException("action " + actionUniqueName + " has no file");
                return file;
            }
        }

        public void ProcessEditListAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string[] list) { Answer<EditListAction>(userContext, actionUniqueName, entityId, a => a.CurrentList = list); }
        public void ProcessMakeSelectionAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string id) { Answer<MakeSelectionAction>(userContext, actionUniqueName, entityId, a => a.CurrentSelection = id); }
        public void ProcessMakeSelectionSearchAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string id) { Answer<MakeSelectionSearchAction>(userContext, actionUniqueName, entityId, a => a.CurrentSelection = id); }
        public void ProcessMakeMultiSelectionAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string[] ids) { Answer<MakeMultiSelectionAction>(userContext, actionUniqueName, entityId, a => a.CurrentSelection = ids); }
        public void PickEntity(AbstractUserContext userContext, string actionUniqueName, string entityId, FolderEntityData entityData) { Answer<FolderEntityBrowseSearchAction>(userContext, actionUniqueName, entityId, a => a.EntityData = entityData); }

        /// <summary>The choices whose text contains the search text (any case).</summary>
        public ActionSelectionItem[] SearchMakeSelectionSearchActionItems(AbstractUserContext userContext, string actionUniqueName, string entityId, string searchText)
        {
            lock (PlatformStore.Sync)
            {
                var action = (MakeSelectionSearchAction)Find(userContext, actionUniqueName, entityId).Action;
                return (action.Choices ?? new ActionSelectionItem[0]).Where(c => (c.DisplayText ?? "").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
            }
        }

        public void ProcessBoolAction(AbstractUserContext userContext, string actionUniqueName, string entityId, bool value) { Answer<GetBoolAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessIntAction(AbstractUserContext userContext, string actionUniqueName, string entityId, int value) { Answer<GetIntAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessDecimalAction(AbstractUserContext userContext, string actionUniqueName, string entityId, decimal value) { Answer<GetDecimalAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessTextAction(AbstractUserContext userContext, string actionUniqueName, string entityId, string value) { Answer<GetStringAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessTimespanAction(AbstractUserContext userContext, string actionUniqueName, string entityId, TimeSpan value) { Answer<GetTimeSpanAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessDateTimeAction(AbstractUserContext userContext, string actionUniqueName, string entityId, DateTime value) { Answer<GetDateTimeAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessTitleAndDescriptionAction(AbstractUserContext userContext, string actionUniqueName, string entityId, TitleAndDescription value) { Answer<GetTitleAndDescriptionAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }
        public void ProcessFileAction(AbstractUserContext userContext, string actionUniqueName, string entityId, FileData file) { Answer<GetFileAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = file); }
        public void ProcessTitleDescriptionAndFileAction(AbstractUserContext userContext, string actionUniqueName, string entityId, TitleDescriptionAndFile value) { Answer<GetTitleDescriptionAndFileAction>(userContext, actionUniqueName, entityId, a => a.CurrentAnswer = value); }

        public FileData FetchFileActionFile(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
                return ((GetFileAction)Find(userContext, actionUniqueName, entityId).Action).CurrentAnswer;
        }

        public FileData FetchTitleDescriptionAndFileActionFile(AbstractUserContext userContext, string actionUniqueName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                TitleDescriptionAndFile answer = ((GetTitleDescriptionAndFileAction)Find(userContext, actionUniqueName, entityId).Action).CurrentAnswer;
                return answer == null ? null : answer.File;
            }
        }

        public ActionHeader[] GetGlobalActionHeaders(AbstractUserContext userContext, params EntityActionType[] actionTypes)
        {
            lock (PlatformStore.Sync)
                return folders.GetGlobalActions(userContext, actionTypes).Select(FolderServiceClient.Header).Select(h => { h.IsGlobal = true; return h; }).ToArray();
        }

        public ActionHeader[] GetActionHeadersForAnyEntity(AbstractUserContext userContext, EntityActionType[] actionTypes, string entityTypeName, string entityId)
        {
            lock (PlatformStore.Sync)
                return FolderServiceClient.Actions.Where(a => a.Action != null && FolderServiceClient.AppliesTo(a, entityTypeName, entityId)
                        && FolderServiceClient.OfActionTypes(a, actionTypes))
                    .Select(a =>
                    {
                        ActionHeader header = FolderServiceClient.Header(a.Action);
                        header.EntityTypeIdentifier = a.EntityTypeName ?? entityTypeName;
                        header.EntityIds = new[] { a.EntityID ?? entityId };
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

        public void ProcessMultiTitleDescriptionAndFileAction(AbstractUserContext userContext, EntityAction[] actions, TitleDescriptionAndFile input)
        {
            foreach (EntityAction action in actions ?? new EntityAction[0])
                ProcessTitleDescriptionAndFileAction(userContext, action.ActionUniqueName, action.EntityId, input);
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
                Find(userContext, actionUniqueName, entityId);
                PlatformStore.Table<ActionRun>("actionruns").Add(new ActionRun { ActionUniqueName = actionUniqueName, EntityId = entityId, Input = input });
                PlatformStore.Save("actionruns");
            }
        }

        private static bool OfElementTypes(EntityHeaderData entity, ElementType[] elementTypes)
        {
            return elementTypes != null && elementTypes.Any(t => t.ToString() == entity.ShortTypeName);
        }
    }
}
