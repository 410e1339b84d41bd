/*
 * Holds the settings of a folder actions bar: whether to show an All button, whether to filter
 * actions, a list of ActionButtonOverride filters, and minimum counts of primary and secondary
 * actions. FilterActions keys the editor visibility of the filter list and of both minimum counts
 * through hidden-by-value attributes. The two boolean setters skip unchanged values, while the
 * others always notify.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
    public class FolderActionsBarPart : SilverPart
    {
        /// <summary>
        /// actionFilters stays null until it is set, and unlike the folder actions list no
        /// empty-array fallback is applied in the getter, so readers must handle null.
        /// </summary>
        bool showAllButton = true;
        bool filterActions = false;
        ActionButtonOverride[] actionFilters = null;
        /// <summary>
        /// Both minimum counts default to zero, and nothing here rejects negative values.
        /// </summary>
        int minPrimaryActions;
        int minSecondaryActions;

        [WritableValue()]
        [PropertyClassification(10, "Show 'All' button", new[] { "Display Info" })]
        public bool ShowAllButton
        {
            get { return showAllButton; }
            set
            {
                if (showAllButton == value)
                    return;
                showAllButton = value;
                OnPropertyChanged("ShowAllButton");
            }
        }

        [WritableValue()]
        [PropertyClassification(20, "Filter actions", new[] { "Display Info" })]
        public bool FilterActions
        {
            get { return filterActions; }
            set
            {
                if (filterActions == value)
                    return;
                filterActions = value;
                OnPropertyChanged("FilterActions");
            }
        }

        [WritableValue()]
        [PropertyClassification(30, "Action filters", new[] { "Display Info" })]
        [PropertyHiddenByValue("FilterActions", false, true)]
        public ActionButtonOverride[] ActionFilters
        {
            get { return actionFilters; }
            set
            {
                actionFilters = value;
                OnPropertyChanged("ActionFilters");
            }
        }
        
        /// <summary>
        /// Keyed on FilterActions with the opposite value to ActionFilters.
        /// </summary>
        [PropertyHiddenByValue("FilterActions", true, true)]
        [WritableValue()]
        [PropertyClassification(31, "Minimum Number of Primary Actions", new[] { "Display Info" })]
        public int MinPrimaryActions
        {
            get { return minPrimaryActions; }
            set
            {
                minPrimaryActions = value;
                OnPropertyChanged("MinPrimaryActions");
            }
        }

        [PropertyHiddenByValue("FilterActions", true, true)]
        [WritableValue()]
        [PropertyClassification(32, "Minimum Number of Secondary Actions", new[] { "Display Info" })]
        public int MinSecondaryActions
        {
            get { return minSecondaryActions; }
            set
            {
                minSecondaryActions = value;
                OnPropertyChanged("MinSecondaryActions");
            }
        }
    }
}
