/*
 * Holds the link settings of a page button that navigates: a hidden folder id, a read-only folder
 * name, path and page name, and flags for opening in a new window and showing alternate views.
 * HasFolderId and HasPageName are computed from the stored strings and decide which link fields
 * the designer shows. FolderId, PageName, ShowInNewWindow and ShowAlternateViews skip the write
 * when the value is unchanged and otherwise notify. FolderName and FolderPath are plain stored
 * values with no notification.
 */
using System;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page.ActionButtons
{
    public sealed class NavigateButton : ActionButtonBase
    {        
        string folderId;

        [WritableValue]
        [PropertyHidden]
        public string FolderId
        {
            get { return folderId; }
            set
            {
                if (folderId == value)
                    return;
                folderId = value;
                OnPropertyChanged("FolderId");
            }
        }

        string pageName;

        /// <summary>
        /// A null, empty or whitespace-only id counts as missing, so an id of a single space yields
        /// false.
        /// </summary>
        [PropertyHidden]
        public bool HasFolderId
        {
            get { return !String.IsNullOrWhiteSpace(folderId); }
        }

        string folderName;

        
        /// <summary>
        /// Shown read-only in the editor, with its visibility keyed to HasFolderId; assignment
        /// raises no notification, so bound views are not told when it changes.
        /// </summary>
        [PropertyHiddenByValue("HasFolderId", false)]
        [WritableValue]
        [PropertyClassification(10, "Folder Name", new[] { "Link Information" })]
        [ReadonlyEditor]
        public string FolderName { get => folderName; set => folderName = value; }


        string folderPath;

        
        [PropertyHiddenByValue("HasFolderId", false)]
        [PropertyClassification(15, "Path", new[] { "Link Information" })]
        [ReadonlyEditor]
        [WritableValue]
        public string FolderPath { get => folderPath; set => folderPath = value; }
       
        [WritableValue]
        [PropertyHiddenByValue("HasPageName", false)]
        [ReadonlyEditor]
        [PropertyClassification(20, "Page Name", new[] { "Link Information" })]
        public string PageName
        {
            get { return pageName; }
            set
            {
                if (pageName == value)
                    return;

                pageName = value;
                OnPropertyChanged("PageName");
                // HasPageName is computed from pageName and has no setter of its own, so it is
                // announced here. The visibility of PageName, which depends on it, then refreshes.
                OnPropertyChanged("HasPageName");
            }
        }

        
        [PropertyHidden]
        public bool HasPageName
        {
            get
            {
                return !String.IsNullOrWhiteSpace(pageName);
            }
        }

        bool showInNewWindow = false;
        [WritableValue]
        [PropertyClassification(30, "Show In New Window", new[] { "Link Information" })]
        public bool ShowInNewWindow
        {
            get { return showInNewWindow; }
            set
            {
                if (showInNewWindow == value)
                    return;

                showInNewWindow = value;
                OnPropertyChanged("ShowInNewWindow");
            }
        }

        /// <summary>
        /// Defaults to true; its designer visibility is keyed to ShowInNewWindow.
        /// </summary>
        bool showAlternateViews = true;

        [WritableValue]
        [PropertyHiddenByValue("ShowInNewWindow", true)]
        [PropertyClassification(40, "Show Alternate Views", new[] { "Link Information" })]
        public bool ShowAlternateViews
        {
            get { return showAlternateViews; }
            set
            {
                if (showAlternateViews == value)
                    return;

                showAlternateViews = value;
                OnPropertyChanged("ShowAlternateViews");
            }
        }
    }
}
