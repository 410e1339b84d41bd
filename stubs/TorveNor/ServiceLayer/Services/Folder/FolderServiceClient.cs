// Stand-in for the platform's folder service client: not the maker's code. Answers from tables of
// TorveNor.StandIn.PlatformStore: "folders" (Folder rows; EntityFolderID names the parent, none for
// a root folder), "entities" (EntityHeaderData rows; FolderID names their folder), "actions"
// (StoredAction rows: the actions the server offers, for one entity, for a type, or everywhere),
// "recentfolders" ({AccountID, FolderID}) and "tags" (TagData rows); a folder's entities include the
// components registered in it ("elements"). The calls only the CLI makes answer only a user context
// whose credentials are right.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Data.DataTypes;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Tagging;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class RecentFolder
    {
        public string AccountID { get; set; }
        public string FolderID { get; set; }
    }

    public partial class FolderServiceClient : TorveNor.StandIn.StandInServiceClient
    {
        private static List<Folder> Folders { get { return PlatformStore.Table<Folder>("folders"); } }
        internal static List<EntityHeaderData> Entities { get { return PlatformStore.Table<EntityHeaderData>("entities"); } }
        internal static List<StoredAction> Actions { get { return PlatformStore.Table<StoredAction>("actions"); } }

        private static List<Folder> FoldersFor(AbstractUserContext userContext)
        {
            Authentication.AccountIDFor(userContext);
            return Folders;
        }

        public Folder[] GetRootFolders(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return FoldersFor(userContext).Where(f => f.EntityFolderID == null).ToArray();
        }

        public Folder[] GetSubFolders(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return FoldersFor(userContext).Where(f => f.EntityFolderID == folderId).ToArray();
        }

        public Folder GetFolderByParentIDAndName(AbstractUserContext userContext, string parentFolderId, string name)
        {
            lock (PlatformStore.Sync)
                return FoldersFor(userContext).FirstOrDefault(f => f.EntityFolderID == parentFolderId && string.Equals(f.EntityName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The root folder of that name, made when the store has none yet.</summary>
        public string GetSystemFolderID(AbstractUserContext userContext, SystemFolder systemFolder)
        {
            lock (PlatformStore.Sync)
            {
                Folder folder = GetFolderByParentIDAndName(userContext, null, systemFolder.ToString());
                if (folder == null)
                {
                    folder = new Folder { FolderID = Guid.NewGuid().ToString(), EntityName = systemFolder.ToString(), FullPath = systemFolder.ToString() };
                    Folders.Add(folder);
                    PlatformStore.Save("folders");
                }
                return folder.FolderID;
            }
        }

        public void CreateSubFolder(AbstractUserContext userContext, string folderId, string name, string folderBehaviorType, string parentFolderId)
        {
            lock (PlatformStore.Sync)
            {
                List<Folder> folders = FoldersFor(userContext);
                if (folders.Any(f => f.FolderID == folderId))
                    throw new InvalidOperationException("a folder with id " + folderId + " already exists");
                Folder parent = folders.FirstOrDefault(f => f.FolderID == parentFolderId);
                if (parent == null)
                    throw new InvalidOperationException("parent folder " + parentFolderId + " does not exist");
                folders.Add(new Folder { FolderID = folderId, EntityName = name, FolderBehaviorType = folderBehaviorType, EntityFolderID = parentFolderId, FullPath = parent.FullPath + "/" + name });
                PlatformStore.Save("folders");
            }
        }

        public EntityHeaderData[] GetAllEntities(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                return Entities.Where(e => e.FolderID == folderId)
                    .Concat(PlatformStore.Table<StoredElement>("elements").Select(e => e.Registration).Where(r => r != null && r.EntityFolderID == folderId)
                        .Select(r => new EntityHeaderData { Id = r.ComponentRegistrationId, EntityName = r.EntityName, FolderID = folderId, TypeName = typeof(ElementRegistration).FullName, ShortTypeName = typeof(ElementRegistration).Name }))
                    .ToArray();
            }
        }

        public Folder GetByID(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return Folders.FirstOrDefault(f => string.Equals(f.FolderID, folderId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The folder at a path of folder names from a root, such as "/Designers/Forms"; null when there is none.</summary>
        public Folder GetFolderByPath(AbstractUserContext userContext, string path)
        {
            lock (PlatformStore.Sync)
            {
                Folder folder = null;
                foreach (string name in (path ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string parentId = folder == null ? null : folder.FolderID;
                    folder = Folders.FirstOrDefault(f => f.EntityFolderID == parentId && string.Equals(f.EntityName, name, StringComparison.OrdinalIgnoreCase));
                    if (folder == null)
                        return null;
                }
                return folder;
            }
        }

        public string GetFolderPath(AbstractUserContext userContext, string folderId)
        {
            Folder folder = GetByID(userContext, folderId);
            return folder == null ? null : folder.FullPath;
        }

        /// <summary>The folders whose path, written "/Designers/Forms", holds the text.</summary>
        public SubFolderData[] GetFoldersByPath(AbstractUserContext userContext, string pathPart)
        {
            lock (PlatformStore.Sync)
                return Folders.Where(f => f.FullPath != null && ("/" + f.FullPath).IndexOf((pathPart ?? "").Replace('\\', '/'), StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(f => new SubFolderData { FolderId = f.FolderID, FolderDisplayName = f.FullPath }).ToArray();
        }

        public Folder[] GetMyRootFolders(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return Folders.Where(f => string.IsNullOrEmpty(f.EntityFolderID)).ToArray();
        }

        public FolderForTree[] GetMyRootFoldersForTree(AbstractUserContext userContext)
        {
            return ForTree(GetMyRootFolders(userContext));
        }

        public FolderForTree[] GetSubFoldersForTree(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return ForTree(Folders.Where(f => string.Equals(f.EntityFolderID, folderId, StringComparison.OrdinalIgnoreCase)).ToArray());
        }

        public FolderForTree[] GetMyRecentFoldersForTree(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
            {
                string accountId = Authentication.AccountIDFor(userContext);
                var ids = PlatformStore.Table<RecentFolder>("recentfolders").Where(r => r.AccountID == accountId).Select(r => r.FolderID).ToList();
                return ForTree(Folders.Where(f => ids.Contains(f.FolderID)).ToArray());
            }
        }

        public FolderViewData GetFolderViewData(AbstractUserContext userContext, string folderId, params EntityActionType[] actionTypes)
        {
            lock (PlatformStore.Sync)
            {
                Folder folder = GetByID(userContext, folderId);
                if (folder == null)
                    return null;
                var parents = new List<ParentFolderData>();
                for (Folder parent = GetByID(userContext, folder.EntityFolderID); parent != null; parent = GetByID(userContext, parent.EntityFolderID))
                    parents.Add(new ParentFolderData { FolderId = parent.FolderID, FolderName = parent.EntityName });
                return new FolderViewData
                {
                    FolderId = folder.FolderID,
                    FolderName = folder.EntityName,
                    ShowInTree = folder.ShowInTree,
                    DefaultPageName = folder.DefaultPageName,
                    Pages = folder.Pages ?? new ViewPageData[0],
                    Parents = parents.ToArray(),
                    FolderData = folder.FolderData ?? new DataPair[0],
                    ActionHeaders = ActionsFor(typeof(Folder).FullName, folder.FolderID, actionTypes).Select(Header).ToArray(),
                    SubFolders = Folders.Where(f => f.EntityFolderID == folder.FolderID).Select(f => new SubFolderViewData
                    {
                        FolderId = f.FolderID,
                        FolderDisplayName = f.EntityName,
                        HasSubFolders = Folders.Any(c => c.EntityFolderID == f.FolderID),
                        SubMenuBehavior = f.SubMenuBehavior,
                        SubMenuGroupName = f.SubMenuGroupName
                    }).ToArray()
                };
            }
        }

        /// <summary>Stores the pairs in the folder's data, replacing pairs of the same name.</summary>
        public void CommitAdditionalFolderData(AbstractUserContext userContext, string folderId, DataPair[] dataPairs)
        {
            lock (PlatformStore.Sync)
            {
                Folder folder = GetByID(userContext, folderId);
                if (folder == null)
                    throw new ArgumentException("No folder " + folderId);
                var data = (folder.FolderData ?? new DataPair[0]).ToList();
                foreach (DataPair pair in dataPairs ?? new DataPair[0])
                {
                    data.RemoveAll(d => d.Name == pair.Name);
                    data.Add(pair);
                }
                folder.FolderData = data.ToArray();
                PlatformStore.Save("folders");
            }
        }

        public EntityHeaderData GetEntityByID(AbstractUserContext userContext, string entityId)
        {
            lock (PlatformStore.Sync)
                return Entities.FirstOrDefault(e => e.Id == entityId);
        }

        public EntitySearchReturn GetEntitiesForFolder(AbstractUserContext userContext, string folderId, EntityTypeInfo[] entityTypes, int maxCount)
        {
            lock (PlatformStore.Sync)
                return new EntitySearchReturn
                {
                    EntityIdentifiers = Entities.Where(e => e.FolderID == folderId && OfTypes(e, entityTypes)).Take(maxCount)
                        .Select(e => new EntityIdentifier { Id = e.Id, Name = e.EntityName }).ToArray()
                };
        }

        public EntityHeaderData[] GetTaggedEntities(AbstractUserContext userContext, string tagName)
        {
            lock (PlatformStore.Sync)
            {
                var ids = PlatformStore.Table<TagData>("tags").Where(t => string.Equals(t.Tag, tagName, StringComparison.OrdinalIgnoreCase)).Select(t => t.EntityId).ToList();
                return Entities.Where(e => ids.Contains(e.Id)).ToArray();
            }
        }

        /// <summary>The folders whose name matches, as entity headers (the folder picker's search).</summary>
        public EntityHeaderData[] Search(AbstractUserContext userContext, string searchString, QueryMatchType matchType)
        {
            lock (PlatformStore.Sync)
                return Folders.Where(f => Matches(f.EntityName, searchString, matchType))
                    .Select(f => new EntityHeaderData { Id = f.FolderID, EntityName = f.EntityName, FolderID = f.EntityFolderID, TypeName = typeof(Folder).FullName, ShortTypeName = typeof(Folder).Name }).ToArray();
        }

        public EntityHeaderData[] SearchEntities(AbstractUserContext userContext, string searchText, EntityTypeInfo[] entityTypes)
        {
            return SearchEntities(userContext, searchText, entityTypes, true, false, null, null, false, false, null, null, null, null, null);
        }

        /// <summary>
        /// Entities whose name (or, if asked, description) holds the text, of the types given, under
        /// the folder given (the folder itself or, starting from it, its subfolders) and with the tags
        /// given. The date and "by me" filters find nothing to filter on in the stand-in's rows.
        /// </summary>
        public EntityHeaderData[] SearchEntities(AbstractUserContext userContext, string searchText, EntityTypeInfo[] entityTypes, bool excludeHidden, bool searchDescription,
            DateTime? olderThan, DateTime? newerThan, bool createdByMe, bool lastUpdatedByMe, DateTime? updatedWithinDays, DateTime? notUpdatedWithinDays, string[] tags, string searchFolderId, FolderSearchType? folderSearchType)
        {
            lock (PlatformStore.Sync)
            {
                IEnumerable<EntityHeaderData> found = Entities.Where(e => OfTypes(e, entityTypes)
                    && (Matches(e.EntityName, searchText, QueryMatchType.Anywhere) || searchDescription && Matches(e.EntityDescription, searchText, QueryMatchType.Anywhere)));
                if (!string.IsNullOrEmpty(searchFolderId))
                    found = found.Where(e => e.FolderID == searchFolderId || (folderSearchType == FolderSearchType.StartingFromSelectedFolder || folderSearchType == FolderSearchType.Starting) && IsUnder(e.FolderID, searchFolderId));
                if (tags != null && tags.Length > 0)
                {
                    var tagged = PlatformStore.Table<TagData>("tags").Where(t => tags.Contains(t.Tag, StringComparer.OrdinalIgnoreCase)).Select(t => t.EntityId).ToList();
                    found = found.Where(e => tagged.Contains(e.Id));
                }
                return found.ToArray();
            }
        }

        public BaseActionType GetActionByUniqueName(AbstractUserContext userContext, string actionUniqueName)
        {
            lock (PlatformStore.Sync)
                return Actions.Where(a => a.Action != null && a.Action.ActionUniqueName == actionUniqueName).Select(WithFile).FirstOrDefault();
        }

        public BaseActionType[] GetActionsForAnyEntity(AbstractUserContext userContext, EntityActionType[] actionTypes, string entityTypeName, string entityId)
        {
            lock (PlatformStore.Sync)
                return ActionsFor(entityTypeName, entityId, actionTypes).ToArray();
        }

        public BaseActionType[] GetGlobalActions(AbstractUserContext userContext, EntityActionType[] actionTypes)
        {
            lock (PlatformStore.Sync)
                return Actions.Where(a => a.IsGlobal && a.Action != null && OfActionTypes(a, actionTypes)).Select(WithFile).ToArray();
        }

        public EntityDescriptionAndActions GetDescriptionAndActionsForAnyEntity(AbstractUserContext userContext, EntityActionType[] actionTypes, string entityTypeName, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                EntityHeaderData entity = GetEntityByID(userContext, entityId);
                Folder folder = entity == null ? GetByID(userContext, entityId) : null;
                BaseActionType[] actions = ActionsFor(entityTypeName, entityId, actionTypes).ToArray();
                return new EntityDescriptionAndActions
                {
                    Description = entity != null ? entity.EntityDescription : folder != null ? folder.EntityName : null,
                    Actions = actions,
                    ActionHeaders = actions.Select(a =>
                    {
                        // The default grid action is the one whose row offers it as such.
                        ActionHeader header = Header(a);
                        header.IsDefaultGridAction = Actions.Any(r => r.Action != null && r.Action.ActionUniqueName == a.ActionUniqueName
                            && r.ActionTypes != null && r.ActionTypes.Contains(EntityActionType.DefaultGridAction));
                        return header;
                    }).ToArray()
                };
            }
        }

        /// <summary>The actions that every one of the entities offers, each with the entities it applies to.</summary>
        public GroupAction[] GetGroupActionsForEntities(AbstractUserContext userContext, EntityActionType[] actionTypes, EntityTypeAndId[] entities)
        {
            lock (PlatformStore.Sync)
            {
                if (entities == null || entities.Length == 0)
                    return new GroupAction[0];
                var perEntity = entities.Select(e => ActionsFor(e.EntityTypeName, e.EntityId, actionTypes).Select(a => a.ActionUniqueName).ToList()).ToList();
                return ActionsFor(entities[0].EntityTypeName, entities[0].EntityId, actionTypes)
                    .Where(a => perEntity.All(names => names.Contains(a.ActionUniqueName)))
                    .Select(a => new GroupAction { Action = a, Entities = entities }).ToArray();
            }
        }

        internal static IEnumerable<BaseActionType> ActionsFor(string entityTypeName, string entityId, EntityActionType[] actionTypes)
        {
            return Actions.Where(a => a.Action != null && AppliesTo(a, entityTypeName, entityId) && OfActionTypes(a, actionTypes)).Select(WithFile);
        }

        /// <summary>The row's actions are the entity's own, or those of every entity of its type.</summary>
        internal static bool AppliesTo(StoredAction row, string entityTypeName, string entityId)
        {
            return entityId != null && row.EntityID == entityId || row.EntityID == null && row.EntityTypeName != null && row.EntityTypeName == entityTypeName;
        }

        /// <summary>No types, or only None, means every type (callers pass new EntityActionType[1]).</summary>
        internal static bool OfActionTypes(StoredAction row, EntityActionType[] actionTypes)
        {
            return actionTypes == null || actionTypes.All(t => t == EntityActionType.None) || row.ActionTypes != null && row.ActionTypes.Intersect(actionTypes).Any();
        }

        /// <summary>The row's action; a download action carries its file's name and size.</summary>
        private static BaseActionType WithFile(StoredAction row)
        {
            var download = row.Action as DownloadFileAction;
            if (download != null && row.File != null)
                download.FileInfo = new FileData { FileName = row.File.FileName, Length = row.File.Length };
            return row.Action;
        }

        internal static ActionHeader Header(BaseActionType action)
        {
            return new ActionHeader { Id = action.ActionUniqueName, Name = action.Name, Category = action.Category, Order = action.Order, Tp = action.Tp, DisplayType = action.DisplayType };
        }

        private static bool OfTypes(EntityHeaderData entity, EntityTypeInfo[] entityTypes)
        {
            return entityTypes == null || entityTypes.Length == 0 || entityTypes.Any(t => t != null && (t.EntityTypeName == entity.TypeName || t.EntityTypeName == entity.ShortTypeName));
        }

        internal static bool Matches(string value, string text, QueryMatchType matchType)
        {
            if (value == null)
                return false;
            if (string.IsNullOrEmpty(text))
                return true;
            switch (matchType)
            {
                case QueryMatchType.Exact: return string.Equals(value, text, StringComparison.OrdinalIgnoreCase);
                case QueryMatchType.StartsWith: return value.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                default: return value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        private static bool IsUnder(string folderId, string ancestorId)
        {
            for (Folder folder = Folders.FirstOrDefault(f => f.FolderID == folderId); folder != null; folder = Folders.FirstOrDefault(f => f.FolderID == folder.EntityFolderID))
                if (folder.FolderID == ancestorId)
                    return true;
            return false;
        }

        private static FolderForTree[] ForTree(Folder[] folders)
        {
            return folders.Select(f => new FolderForTree { Folder = f, HasSubFolders = Folders.Any(c => c.EntityFolderID == f.FolderID) }).ToArray();
        }
    }
}
