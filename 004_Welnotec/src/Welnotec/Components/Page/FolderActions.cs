/*
 * Configures a folder actions part and the entries it can search for. FolderActions stores a
 * search text, a single-or-multiple search type, an optional list of SearchMultipleAction entries,
 * a search-more flag, a short action name, a hide-when-empty flag and a button style.
 * Hidden-by-value attributes tie the editor visibility of several of these to the current
 * SearchMore and SearchType values. SearchMultipleAction is a writable, validated item with its
 * own change event, so each list entry notifies on its own. Setters assign without comparing old
 * and new values, and ShortActionName, HideForNoActions and SelectedButtonType raise no
 * notification.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Actions;
using Welnotec.Components.Page.Components;
using System;
using System.ComponentModel;

namespace Welnotec.Components.Page
{
    public class FolderActions : SilverPart
    {
        /// <summary>
        /// searchMore starts false and selectedButtonType starts at ButtonType.Button; the other
        /// fields start at their type defaults, which for searchType is the enum value zero.
        /// </summary>
        string searchText;
        ActionSearchType searchType;
        SearchMultipleAction[] searchMultipleActions;
        bool searchMore = false;
        string shortActionName;
        bool hideForNoActions;
        ButtonType selectedButtonType = ButtonType.Button;

        /// <summary>
        /// Visibility in the editor is keyed on SearchMore. The setter raises SearchText even when
        /// the value is unchanged.
        /// </summary>
        [WritableValue()]
        [PropertyHiddenByValue("SearchMore", false, false)]
        [PropertyClassification(0, "Search Action Text", new string[] { "Folder Action Settings" })]
        public string SearchText
        {
            get
            {
                return searchText;
            }

            set
            {
                searchText = value;
                OnPropertyChanged("SearchText");
            }
        }


        [PropertyClassification(1, "Search Type", new string[] { "Folder Action Settings" })]
        [WritableValue()]
        public ActionSearchType SearchType
        {
            get
            {
                return searchType;
            }

            set
            {
                searchType = value;
                OnPropertyChanged("SearchType");
            }
        }


        /// <summary>
        /// Two hidden-by-value conditions, one on SearchMore and one on SearchType, both govern
        /// when this list appears in the editor.
        /// </summary>
        [WritableValue()]
        [PropertyHiddenByValue("SearchMore", false, true)]
        [PropertyHiddenByValue("SearchType", ActionSearchType.Multiple, false)]
        [PropertyClassification(4, "Search Multiple Actions", new string[] { "Folder Action Settings" })]
        public SearchMultipleAction[] SearchMultipleActions
        {
            get
            {
                // A null backing field is read as a new empty array, so callers can enumerate
                // without a null check; each such read allocates again, and anything written into
                // that array is not stored.
                if (searchMultipleActions != null)
                    return searchMultipleActions;
                else
                    return new SearchMultipleAction[0];
            }

            set
            {
                searchMultipleActions = value;
                OnPropertyChanged("SearchMultipleActions");
            }
        }
        
        /// <summary>
        /// Visibility of this switch depends on SearchType being Single.
        /// </summary>
        [PropertyHiddenByValue("SearchType", ActionSearchType.Single, true)]
        [PropertyClassification(3, "Search for More", new string[] { "Folder Action Settings" })]
        [WritableValue()]
        public bool SearchMore
        {
            get
            {
                return searchMore;
            }

            set
            {
                searchMore = value;
                OnPropertyChanged("SearchMore");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("SearchMore", true, true)]
        [PropertyHiddenByValue("SearchType", ActionSearchType.Single, true)]
        [PropertyClassification(2, "Short Action Name", new string[] { "Folder Action Settings" })]
        public string ShortActionName
        {
            // A plain get and set: no change notification is raised, so bound listeners do not see
            // updates made through this property.
            get { return shortActionName; }
            set { shortActionName = value; }
        }

        [PropertyClassification(2, "Hide When No Actions", new string[] { "Folder Action Settings" })]
        [WritableValue()]
        public bool HideForNoActions
        {
            get { return hideForNoActions; }
            set { hideForNoActions = value; }
        }

        /// <summary>
        /// This one lives in the Component Settings group rather than Folder Action Settings.
        /// </summary>
        [PropertyClassification(0, "Select Button Type", new string[] { "Component Settings" })]
        [WritableValue]
        public ButtonType SelectedButtonType
        {
            get
            {
                return selectedButtonType;
            }

            set
            {
                selectedButtonType = value;
            }
        }

    }

    /// <summary>
    /// One entry of the multiple-search list: a required search text plus a display name, marked
    /// Writable and carrying a RequiredProperty rule.
    /// </summary>
    [Writable]
    [ValidationRules()]
    public class SearchMultipleAction : INotifyPropertyChanged
    {
        string searchTextProp;
        string searchActionName;

        [PropertyClassification(0, "SearchText", new string[] { "Information" })]
        [WritableValue]
        [RequiredProperty("Search Text is required")]
        public string SearchTextProp
        {
            get
            {
                // Null is read back as an empty string, so ToString and other readers never get
                // null.
                if (searchTextProp != null)
                    return searchTextProp;
                else
                    return "";
            }

            set
            {
                searchTextProp = value;
                OnPropertyChanged("SearchTextProp");
            }
        }

        [PropertyClassification(1, "Display Name", new string[] { "Information" })]
        [WritableValue]
        public string SearchActionName
        {
            get
            {
                return searchActionName;
            }

            set
            {
                searchActionName = value;
                OnPropertyChanged("SearchActionName");
            }
        }

        /// <summary>
        /// An entry shows by its search text, and an unset entry shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return SearchTextProp;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when at least one handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
