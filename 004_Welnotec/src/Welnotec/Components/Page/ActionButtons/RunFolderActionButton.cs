/*
 * Configures an action button that links to a folder, a page and an action. Each identifier and
 * name has a setter that ignores an assignment equal to the current value and otherwise raises
 * PropertyChanged. The companion Has* properties report whether the matching string is non-blank.
 * The visibility of the read-only display properties is tied to those Has* values.
 */
using Welnotec.Components.Page.ActionButtons;
using System;

using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page.ActionButtons
{
    public sealed class RunFolderActionButton : ActionButtonBase
    {
        private string folderId;
        [PropertyHidden]
        [WritableValue]
        public string FolderId
        {
            get
            {
                return folderId;
            }
            set
            {
                // String equality compares contents, so assigning an equal string raises nothing.
                if (folderId == value)
                    return;

                folderId = value;

                
                // Only FolderId is announced here. Compare PageName, whose setter also announces
                // HasPageName.
                OnPropertyChanged("FolderId");
            }
        }
        
        /// <summary>
        /// FolderName and FolderPath are plain display values with read-only editors, and their
        /// visibility is tied to HasFolderId.
        /// </summary>
        [PropertyHiddenByValue("HasFolderId", false)]
        [WritableValue]
        [PropertyClassification(10, "Folder Name", "Link Information")]
        [ReadonlyEditor()]
        public string FolderName { get; set; }

        [PropertyHiddenByValue("HasFolderId", false)]
        [WritableValue]
        [PropertyClassification(15, "Path", "Link Information")]
        [ReadonlyEditor()]
        public string FolderPath { get; set; }

        [PropertyHidden]
        public bool HasFolderId
        {
            get
            {
                // Null, "" and whitespace such as "  " all count as having no folder.
                return !string.IsNullOrWhiteSpace(folderId);
            }
        }

        private string pageName;
        [PropertyHiddenByValue("HasPageName", false)]
        [ReadonlyEditor()]
        [PropertyClassification(20, "Page Name", "Link Information")]
        [WritableValue]
        public string PageName
        {
            get
            {
                return pageName;
            }
            set
            {
                if (pageName == value)
                    return;

                pageName = value;

                
                OnPropertyChanged("PageName");
                // HasPageName is derived from pageName, so it is announced alongside it.
                OnPropertyChanged("HasPageName");
            }
        }
        [PropertyHidden]
        public bool HasPageName
        {
            get
            {
                return !string.IsNullOrWhiteSpace(pageName);
            }
        }

        /// <summary>
        /// ActionUniqueName is a hidden identifier, while ActionName is its read-only display
        /// label.
        /// </summary>
        private string actionUniqueName;
        [WritableValue]
        [PropertyHidden]
        public string ActionUniqueName
        {
            get
            {
                return actionUniqueName;
            }
            set
            {
                if (actionUniqueName == value)
                    return;

                actionUniqueName = value;

                
                OnPropertyChanged("ActionUniqueName");
            }
        }

        private string actionName;
        [PropertyClassification(30, "Action Name", "Link Information")]
        [WritableValue]
        [PropertyHiddenByValue("HasActionName", false)]
        [ReadonlyEditor()]
        public string ActionName
        {
            get
            {
                return actionName;
            }
            set
            {
                if (actionName == value)
                    return;

                actionName = value;

                
                OnPropertyChanged("ActionName");
                // HasActionName follows actionName, so it is announced whenever the name changes.
                OnPropertyChanged("HasActionName");
            }
        }
        [PropertyHidden]
        public bool HasActionName
        {
            get
            {
                return !string.IsNullOrWhiteSpace(actionName);
            }
        }
    }
}
