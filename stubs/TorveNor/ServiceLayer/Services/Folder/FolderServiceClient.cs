// Stand-in for the platform's folder service client: not the maker's code. Answers from the
// "folders", "entities" and "actions" tables of TorveNor.StandIn.PlatformStore, for a user context
// whose credentials are right.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Data.DataTypes;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class FolderServiceClient
    {
        private static List<Folder> Folders(AbstractUserContext userContext)
        {
            Authentication.AccountIDFor(userContext);
            return PlatformStore.Table<Folder>("folders");
        }

        public Folder[] GetRootFolders(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return Folders(userContext).Where(f => f.ParentFolderID == null).ToArray();
        }

        public Folder[] GetSubFolders(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return Folders(userContext).Where(f => f.ParentFolderID == folderId).ToArray();
        }

        public Folder GetByID(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return Folders(userContext).FirstOrDefault(f => f.FolderID == folderId);
        }

        public Folder GetFolderByParentIDAndName(AbstractUserContext userContext, string parentFolderId, string name)
        {
            lock (PlatformStore.Sync)
                return Folders(userContext).FirstOrDefault(f => f.ParentFolderID == parentFolderId && string.Equals(f.EntityName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The folder at a path of folder names from a root, such as "/Designers/Forms"; null when there is none.</summary>
        public Folder GetFolderByPath(AbstractUserContext userContext, string path)
        {
            Folder folder = null;
            foreach (string name in path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = GetFolderByParentIDAndName(userContext, folder == null ? null : folder.FolderID, name);
                if (folder == null)
                    return null;
            }
            return folder;
        }

        /// <summary>The root folder of that name, made when the store has none yet.</summary>
        public string GetSystemFolderID(AbstractUserContext userContext, SystemFolder systemFolder)
        {
            lock (PlatformStore.Sync)
            {
                Folder folder = GetFolderByParentIDAndName(userContext, null, systemFolder.ToString());
                if (folder == null)
                {
                    folder = new Folder { FolderID = Guid.NewGuid().ToString(), EntityName = systemFolder.ToString() };
                    Folders(userContext).Add(folder);
                    PlatformStore.Save("folders");
                }
                return folder.FolderID;
            }
        }

        public void CreateSubFolder(AbstractUserContext userContext, string folderId, string name, string folderBehaviorType, string parentFolderId)
        {
            lock (PlatformStore.Sync)
            {
                List<Folder> folders = Folders(userContext);
                if (folders.Any(f => f.FolderID == folderId))
                    throw new InvalidOperationException("a folder with id " + folderId + " already exists");
                if (!folders.Any(f => f.FolderID == parentFolderId))
                    throw new InvalidOperationException("parent folder " + parentFolderId + " does not exist");
                folders.Add(new Folder { FolderID = folderId, EntityName = name, FolderBehaviorType = folderBehaviorType, ParentFolderID = parentFolderId });
                PlatformStore.Save("folders");
            }
        }

        public EntityHeaderData[] GetAllEntities(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                return PlatformStore.Table<EntityHeaderData>("entities").Where(e => e.FolderID == folderId).ToArray();
            }
        }

        /// <summary>The entities whose name contains the text (any case), of the given types when there are any.</summary>
        public EntityHeaderData[] SearchEntities(AbstractUserContext userContext, string searchText, EntityTypeInfo[] entityTypes,
            bool includeFolders, bool includeDeleted, DateTime? createdFrom, DateTime? createdTo, bool byModifiedDate, bool byAccessedDate,
            DateTime? modifiedFrom, DateTime? modifiedTo, string folderId, string createdBy, FolderSearchType? folderSearchType)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                return PlatformStore.Table<EntityHeaderData>("entities")
                    .Where(e => (e.EntityName ?? "").IndexOf(searchText ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                    .Where(e => entityTypes == null || entityTypes.Any(t => t.EntityTypeName == e.TypeName))
                    .ToArray();
            }
        }

        public BaseActionType[] GetGlobalActions(AbstractUserContext userContext, EntityActionType[] actionTypes)
        {
            return Actions(userContext, actionTypes, null);
        }

        public BaseActionType[] GetActionsForAnyEntity(AbstractUserContext userContext, EntityActionType[] actionTypes, string entityTypeName, string entityId)
        {
            return Actions(userContext, actionTypes, entityId);
        }

        /// <summary>The stored actions of the entity (none: the global ones) of the kinds asked for; a
        /// download action carries its file's name and size.</summary>
        private static BaseActionType[] Actions(AbstractUserContext userContext, EntityActionType[] actionTypes, string entityId)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                var rows = PlatformStore.Table<StoredAction>("actions").Where(a => a.EntityID == entityId && a.ActionTypes.Intersect(actionTypes).Any()).ToArray();
                foreach (StoredAction row in rows)
                {
                    var download = row.Action as DownloadFileAction;
                    if (download != null && row.File != null)
                        download.FileInfo = new FileData { FileName = row.File.FileName, Length = row.File.Contents.Length };
                }
                return rows.Select(a => a.Action).ToArray();
            }
        }
    }
}
