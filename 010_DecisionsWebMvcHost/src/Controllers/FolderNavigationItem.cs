/*
 * Builds a node for a folder navigation tree from one of several folder representations, copying
 * identity, label and display flags into settable properties. Each constructor maps a different
 * source shape, and those given source data set EntityId equal to FolderId and EntityClassName to
 * the Folder type name. Children holds nested nodes, and the two comparison methods decide whether
 * two nodes refer to the same folder.
 */
using System;
using System.Collections.Generic;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Folder;

namespace Decisions.Web.MVC.Host.Controllers
{
    public class FolderNavigationItem
    {
        /// <summary>
        /// Created empty so callers can add child nodes without a null check; none of the
        /// constructors fills it.
        /// </summary>
        public List<FolderNavigationItem> Children = new List<FolderNavigationItem>();

        public string FolderId { get; protected set; }
        public string ParentId { get; set; }
        /// <summary>
        /// Baseline state for the view-data and sub-folder constructors, which chain here: empty
        /// FolderId, visible in menus, empty VirtualParents.
        /// </summary>
        public FolderNavigationItem()
        {
            FolderId = String.Empty;
            ShowInMenus = true;
            VirtualParents = new List<string>();
        }

        /// <summary>
        /// Sets the Folder fields first through the Folder constructor, then adds HasChildren from
        /// the sub-folder flag.
        /// </summary>
        public FolderNavigationItem(FolderForTree folderForTree) : this(folderForTree.Folder)
        {
            HasChildren = folderForTree.HasSubFolders;
        }

        /// <summary>
        /// Does not chain to the default constructor, so ShowInMenus keeps false here, and for a
        /// null folder FolderId, ParentId and VirtualParents stay null.
        /// </summary>
        public FolderNavigationItem(Folder folder)
        {
            if (folder != null)
            {
                FolderId = folder.FolderID;
                // A null EntityFolderID is turned into an empty string, so ParentId is never null
                // after this branch.
                ParentId = folder.EntityFolderID == null ? string.Empty : folder.EntityFolderID;
                EntityClassName = typeof (Folder).FullName;
                EntityId = FolderId;
                Label = folder.EntityName;
                ShowInTree = folder.ShowInTree;
                SubMenuBehavior = folder.SubMenuBehavior;
                SubMenuGroupName = folder.SubMenuGroupName;
                VirtualParents = new List<string>();
            }
        }

        public FolderNavigationItem(string folderId, FolderViewData folderViewData)
            : this()
        {
            if (folderViewData != null)
            {
                FolderId = folderId;
                // Takes the first entry of Parents as the parent id; an empty Parents array gives
                // an empty string.
                ParentId = folderViewData.Parents.Length > 0 ? folderViewData.Parents[0].FolderId : string.Empty;
                EntityClassName = typeof (Folder).FullName;
                EntityId = FolderId;
                Label = folderViewData.FolderName;
                ShowInTree = folderViewData.ShowInTree;
            }
        }

        public string EntityClassName { get; private set; }
        public string EntityId { get; private set; }

        public List<string> VirtualParents { get; set; }
        public bool ShowInTree { get; set; }
        public SubMenuBehavior SubMenuBehavior { get; set; }
        public string SubMenuGroupName { get; set; }
        public bool ShowInMenus { get; set; }
        public bool HasChildren { get; set; }
        public string Label { get; set; }
        public string CustomLabel { get; set; }

        public bool IsWellKnownNode { get; set; }

        public int Index { get; set; }

        internal bool IsInitialized { get; set; } = false;

        public bool IsSameEntity(FolderNavigationItem item)
        {
            return (item != null && this.FolderId == item.FolderId);
        }

        /// <summary>
        /// Stricter than IsSameEntity: two nodes with the same FolderId but different Label values
        /// are the same entity yet not the same here.
        /// </summary>
        public bool IsSame(FolderNavigationItem item)
        {
            return (item != null && this.Label == item.Label && string.Equals(FolderId, item.FolderId));
        }

        /// <summary>
        /// ShowInTree is fixed to true instead of being read from the source, and subFolderData is
        /// used without a null check.
        /// </summary>
        public FolderNavigationItem(SubFolderViewData subFolderData) : this()
        {
            FolderId = subFolderData.FolderId;
            EntityClassName = typeof(Folder).FullName;
            EntityId = FolderId;
            Label = subFolderData.FolderDisplayName;
            ShowInTree = true;
            HasChildren = subFolderData.HasSubFolders;
            SubMenuBehavior = subFolderData.SubMenuBehavior;
            SubMenuGroupName = subFolderData.SubMenuGroupName;
        }

    }
}
