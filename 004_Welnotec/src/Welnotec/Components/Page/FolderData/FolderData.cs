/*
 * Declares configurable parts that each carry a data name. FolderDataSilverPart is the shared
 * base, holding the data name plus delete and read-only flags. The date-time, rich-text and
 * text-box parts inherit from it, and the rich-text part adds a full-view button and a wrapping
 * setting. FolderDataTextBlock instead extends SilverTextBlock, adding a data name and an
 * HTML-stripping flag, and the save button part holds only its caption. Every setter except
 * StripHTMLFromText raises a change notification, and none of them compares old and new values.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page.FolderData
{
    public class FolderDataSilverPart : SilverPart
    {
        /// <summary>
        /// These backing fields are public, so code that writes them directly bypasses
        /// OnPropertyChanged.
        /// </summary>
        public string dataName;
        public bool canBeDeleted;
        public bool isReadOnly; 

        [PropertyClassification(0, "Data Name", new[] { "Data Settings" })]
        [WritableValue()]
        public string DataName
        {
            get { return dataName; }
            set
            { 
                dataName = value;
                OnPropertyChanged(nameof(DataName));
            }
        }
        
        [PropertyClassification(1, "Can Be Deleted", new[] { "Data Settings" })]
        [WritableValue()]
        public bool CanBeDeleted
        {
            get { return canBeDeleted; }
            set
            {
                canBeDeleted = value;
                OnPropertyChanged(nameof(CanBeDeleted));
            }
        }

        [PropertyClassification(2, "Read Only", new[] { "Data Settings" })]
        [WritableValue()]
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }
    }

    /// <summary>
    /// Adds no members; it is a distinct type carrying the base part's data name and flags.
    /// </summary>
    public class FolderDataDateTimePart : FolderDataSilverPart
    {}

    public class FolderDataTextBlock : SilverTextBlock
    {
        /// <summary>
        /// dataName starts as an empty string rather than null, unlike the base part's field.
        /// </summary>
        string dataName = string.Empty;
        bool stripHTMLFromText;

        [PropertyClassification(0, "Data Name", new[] { "Data Settings" })]
        [WritableValue()]
        public string DataName
        {
            get
            {
                return dataName;
            }

            set
            {
                dataName = value;
                OnPropertyChanged("DataName");
            }
        }

        [WritableValue()]
        [PropertyClassification(1, "Strip HTML from Text", new[] { "Data Settings" })]
        public bool StripHTMLFromText
        {
            get { return stripHTMLFromText; }
            // Stores the value without raising a change notification.
            set { stripHTMLFromText = value; }
        }
    }

    public class FolderDataRichTextBoxPart : FolderDataSilverPart
    {
        /// <summary>
        /// The full-view button is off by default and has a preset caption; wrapping starts false.
        /// </summary>
        bool showButton = false;
        string buttonText = "Show control full screen";
        bool wrapping;

        [WritableValue()]
        [PropertyClassification(4, "Show Full View Button", new[] { "Data Settings" })]
        public bool ShowButton
        {
            get { return showButton; }
            set { showButton = value;
                OnPropertyChanged(nameof(ShowButton));
            }
        }


        [WritableValue()]
        [PropertyClassification(5, "Button Text", new[] { "Data Settings" })]
        public string ButtonText
        {
            get { return buttonText; }
            set { buttonText = value;
                OnPropertyChanged(nameof(ButtonText));
            }
        }


        [WritableValue()]
        [PropertyClassification(3, "Wrapping", new[] { "Data Settings" })]
        public bool Wrapping
        {
            get { return wrapping; }
            set { wrapping = value;
                OnPropertyChanged(nameof(Wrapping));
            }
        }

    }


    /// <summary>
    /// Derives from SilverPart directly, so it has no data name or flags of its own.
    /// </summary>
    public class FolderDataSaveButtonPart : SilverPart
    {
        private string text;
        [PropertyClassification(0, "Text", new string[] { "Button Settings" })]
        [WritableValue]
        public string Text
        {
            get 
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged(nameof(Text));
            }
        }
    }
    
    /// <summary>
    /// Adds no members; it is a distinct type carrying the base part's settings.
    /// </summary>
    public class FolderDataTextBoxPart : FolderDataSilverPart
    {}

}
