/*
 * Describes one folder button: its text, target folder, optional page, window options, display
 * type and sort position. Setting Folder starts a chain of dependent setters. A folder that is
 * empty or only spaces turns ShowPageNameOption off, which clears PageName, which turns
 * ShowInWindowOption1 off, which in turn resets ShowInWindow to false and AlternativeViews to
 * true. The two hidden flags set by that chain decide, through PropertyHiddenByValue attributes,
 * which later settings the designer shows.
 */
using System;
using System.ComponentModel;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
    public class GotoFolder : INotifyPropertyChanged
    {
        private string buttonText;
        [WritableValue]
        [RequiredPropertyAttribute("Text Required")]
        [PropertyClassification(0, "Button Text", new string[] { "Specify Action" })]
        public string ButtonText
        { 
            get
            {
                return buttonText;
            }
            set
            {
                buttonText = value;
            }
        }

        private string selectedFolder;
        /// <summary>
        /// Sort position, starting at 0 for every new button.
        /// </summary>
        private int sortIndex = 0;

        [WritableValue]
        [FolderPickerEditor]
        [RequiredProperty("Folder need to be selected")]
        [PropertyClassification(1, "Select Folder", new string[] { "Specify Action" })]
        public string Folder
        {
            get
            {
                return selectedFolder;
            }
            set
            {
                selectedFolder = value;
                OnPropertyChanged("Folder");
                ShowPageNameProperty();
            }
        }

        /// <summary>
        /// Trimming makes a folder of spaces count as empty; for example, " " trims to an empty
        /// string and turns the page name option off.
        /// </summary>
        private void ShowPageNameProperty()
        {
            if (!string.IsNullOrEmpty(Folder) && !string.IsNullOrEmpty(Folder.Trim()))
                ShowPageNameOption = true;
            else
                ShowPageNameOption = false;
        }

        [WritableValue]
        [PropertyHidden]
        public bool ShowPageNameOption
        {
            get { return showPageNameOption; }
            set 
            { 
                showPageNameOption = value;
                OnPropertyChanged("ShowPageNameOption");

                // Turning the option off sets the page name to an empty string, which runs
                // ShowInWindowOption again and switches the window options off too.
                if (!showPageNameOption)
                {
                    PageName = string.Empty;
                }
            }
        }

        private bool showPageNameOption = false;

        [WritableValue]
        [PropertyHidden]
        public bool ShowInWindowOption1
        {
            get { return showInWindowOption1; }
            set
            {
                showInWindowOption1 = value;
                OnPropertyChanged("ShowInWindowOption1");

                // When no page is named, the window flag goes back to false and alternative views
                // go back to their default of true.
                if (!showInWindowOption1)
                {
                    ShowInWindow = false;
                    AlternativeViews = true;
                }
            }
        }

        private bool showInWindowOption1 = false;

        private string selectedPage;
        [WritableValue]
        [PropertyHiddenByValue("ShowPageNameOption", true, false)]
        [PropertyClassification(2, "Page Name", new string[] { "Specify Action" })]
        public string PageName
        {
            get
            {
                return selectedPage;
            }
            set
            {
                selectedPage = value;
                OnPropertyChanged("PageName");
                // Every page name change recomputes ShowInWindowOption1, including the empty name
                // set when the page option is turned off.
                ShowInWindowOption();
            }
        }

        private void ShowInWindowOption()
        {
            // Same test as for the folder: null, empty or only spaces all count as no page.
            if (!string.IsNullOrEmpty(PageName) && !string.IsNullOrEmpty(PageName.Trim()))
            {
                ShowInWindowOption1 = true;
            }
            else
                ShowInWindowOption1 = false;
        }

        private bool showInWindow = false;
        [PropertyClassification(3, "Show InWindow", new string[] { "Specify Action" })]
        [WritableValue]
        [PropertyHiddenByValue("ShowInWindowOption1", true, false)]
        public bool ShowInWindow
        {
            get
            {
                return showInWindow;
            }
            set
            {
                showInWindow = value;
                OnPropertyChanged("ShowInWindow");
            }
        }

        private bool alternativeViews = true;
        [PropertyClassification(4, "Show Alternative Views", new string[] { "Specify Action" })]
        [WritableValue]
        [PropertyHiddenByValue("ShowInWindowOption1", true, false)]
        [PropertyHiddenByValue("ShowInWindow", true, false)]
        public bool AlternativeViews
        {
            get
            {
                return alternativeViews;
            }
            set
            {
                alternativeViews = value;
            }
        }

        private FolderButtonType type = FolderButtonType.Menu;
        [PropertyClassification(5, "Display type", new string[] { "Specify Action" })]
        [WritableValue]
        public FolderButtonType Type
        {
            get { return type;  }
            set 
            {
                // Type and SortIndex skip unchanged values, so assigning the same value again
                // raises no notice.
                if (type == value) return;
                type = value;
                OnPropertyChanged("Type");
            }
        }

        [WritableValue]
        [PropertyClassification(6, "Sort index", new string[] { "Specify Action" })]
        public int SortIndex
        {
            get { return sortIndex; }
            set
            {
                if (sortIndex == value) return;
                sortIndex = value;
                OnPropertyChanged("SortIndex");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shows the button text in lists; it is null until ButtonText is set.
        /// </summary>
        public override string ToString()
        {
            return this.buttonText;
        }
    }
}
