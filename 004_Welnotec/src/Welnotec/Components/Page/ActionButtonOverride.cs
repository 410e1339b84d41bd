/*
 * Names one action button by its original category and action name, and can replace how that
 * button is shown: display type, sort index, name and category. It raises PropertyChanged itself
 * rather than through a base class. Each setter skips an unchanged value and then notifies with
 * its own name. The display settings are hidden while OverrideDisplayInfo is false. Hiding never
 * resets their stored values.
 */
using System.ComponentModel;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page
{
    /// <summary>
    /// Declares the two groups, Specify Action and Display Information, that the property
    /// classifications below refer to.
    /// </summary>
    [CategoryClassificationAttribute(10, new string[] { "Specify Action" })]
    [Writable]
    [CategoryClassification(20, new string[] { "Display Information" })]
    public sealed class ActionButtonOverride : INotifyPropertyChanged
    {
        /// <summary>
        /// The original category of the action.
        /// </summary>
        [WritableValue]
        [PropertyClassificationAttribute(10, "Category", new string[] { "Specify Action" })]
        public string OriginalCategory { 
            get { return originalCategory; }
            set
            {
                if (originalCategory == value)
                    return;
                originalCategory = value;
                OnPropertyChanged("OriginalCategory");
            }
        }

        // String fields start as empty rather than null, so an unset value reads as an empty
        // string.
        private string originalCategory = string.Empty;

        /// <summary>
        /// The original action name
        /// </summary>
        [PropertyClassification(20, "Action name", new string[] { "Specify Action" })]
        [WritableValue]
        public string OriginalActionName
        {
            get { return originalActionName; }
            set
            {
                if (originalActionName == value)
                    return;
                originalActionName = value;
                OnPropertyChanged("OriginalActionName");
            }
        }

        private string originalActionName = string.Empty;

        [WritableValue]
        [PropertyClassification(10, "Override display info", new string[] { "Display Information" })]
        public bool OverrideDisplayInfo
        {
            get { return overrideDisplayInfo; }
            set
            {
                if (overrideDisplayInfo == value)
                    return;
                overrideDisplayInfo = value;
                OnPropertyChanged("OverrideDisplayInfo");
            }
        }

        private bool overrideDisplayInfo = false;

        [PropertyHiddenByValue("OverrideDisplayInfo", false)]
        [WritableValue]
        [PropertyClassification(20, "Display type", new string[] { "Display Information" })]
        public ActionButtonOverrideType OverridedType
        {
            get { return overridedType; }
            set
            {
                if (overridedType == value)
                    return;
                overridedType = value;
                OnPropertyChanged("OverridedType");
            }
        }

        // Starts at KeepOriginal, so turning OverrideDisplayInfo on does not by itself change the
        // display type.
        private ActionButtonOverrideType overridedType = ActionButtonOverrideType.KeepOriginal;

        [WritableValue]
        [PropertyHiddenByValue("OverrideDisplayInfo", false)]
        [PropertyClassification(25, "Sort index", new string[] { "Display Information" })]
        public int OverridedSortIndex
        {
            get { return overridedSortIndex; }
            set
            {
                if (overridedSortIndex == value)
                    return;
                overridedSortIndex = value;
                OnPropertyChanged("OverridedSortIndex");
            }
        }

        private int overridedSortIndex = 0;

        [WritableValue]
        [PropertyClassification(30, "Action name", new string[] { "Display Information" })]
        [PropertyHiddenByValue("OverrideDisplayInfo", false)]
        public string OverridedActionName
        {
            get { return overridedActionName; }
            set
            {
                if (overridedActionName == value)
                    return;
                overridedActionName = value;
                OnPropertyChanged("OverridedActionName");
            }
        }

        private string overridedActionName = string.Empty;

        [PropertyHiddenByValue("OverrideDisplayInfo", false)]
        [PropertyClassification(40, "Show in category", new string[] { "Display Information" })]
        [WritableValue]
        public bool ShowInCategory
        {
            get { return showInCategory; }
            set
            {
                if (showInCategory == value)
                    return;
                showInCategory = value;
                OnPropertyChanged("ShowInCategory");
            }
        }

        private bool showInCategory = false;

        // Both hide attributes apply, so the category name is shown only when OverrideDisplayInfo
        // and ShowInCategory are both true.
        [WritableValue]
        [PropertyClassification(50, "Category name", new string[] { "Display Information" })]
        [PropertyHiddenByValue("ShowInCategory", false)]
        [PropertyHiddenByValue("OverrideDisplayInfo", false)]
        public string OverridedCategory
        {
            get { return overridedCategory; }
            set
            {
                if (overridedCategory == value)
                    return;
                overridedCategory = value;
                OnPropertyChanged("OverridedCategory");
            }
        }

        private string overridedCategory = string.Empty;


        public event PropertyChangedEventHandler PropertyChanged;

        // The null-conditional call skips raising the event when nothing is subscribed.
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
