/*
 * Designer settings for a bar of action buttons: an All button, an optional list of
 * ActionButtonOverride filters, minimum counts of primary and secondary actions, and an optional
 * default action. FilterActions decides which settings appear: the filter list while it is true,
 * and the two minimum counts while it is false. Some setters compare before notifying, others
 * notify on every write, and the default-action pair goes through ChangeProperty.
 */
using Decisions.Silverlight.UI.Forms;

using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
    public class ActionsBar : SilverFormComponentBase
    {

        [WritableValue]
        [PropertyClassification(10, "Show 'All' button", new string[] { "Display Info" })]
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

        private bool showAllButton = true;

        [PropertyClassification(20, "Filter actions", new string[] { "Display Info" })]
        [WritableValue]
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

        private bool filterActions = false;

        [PropertyHiddenByValue("FilterActions", false)]
        [PropertyClassification(30, "Action filters", new string[] { "Display Info" })]
        [WritableValue]
        public ActionButtonOverride[] ActionFilters
        {
            get { return actionFilters; }
            // Raises a notice on every assignment, even when the same array is assigned again. The
            // list starts as null.
            set
            {
                actionFilters = value;
                OnPropertyChanged("ActionFilters");
            }
        }

        private ActionButtonOverride[] actionFilters = null;

        [WritableValue]
        [PropertyClassification(31, "Minimum Number of Primary Actions", new string[] { "Display Info" })]
        [PropertyHiddenByValue("FilterActions", true)]
        public int MinPrimaryActions { 
            get
            {
                return minPrimaryActions;
            }
            // Has no check on the value: a negative number is stored as given, and the notice is
            // raised even when the value is unchanged. MinSecondaryActions behaves the same way.
            set
            {
                minPrimaryActions = value;
                OnPropertyChanged("MinPrimaryActions");
            }
        }

        private int minPrimaryActions = 0;

        [WritableValue]
        [PropertyHiddenByValue("FilterActions", true)]
        [PropertyClassification(32, "Minimum Number of Secondary Actions", new string[] { "Display Info" })]
        public int MinSecondaryActions {
            get
            {
                return minSecondaryActions;
            }
            set
            {
                minSecondaryActions = value;
                OnPropertyChanged("MinSecondaryActions");
            }
        }

        private int minSecondaryActions = 0;


        [WritableValue]
        [PropertyClassification(10, "Has Default Action", new string[] { "Default Action" })]
        public bool HasDefaultAction
        {
            get { return hasDefaultAction; }
            set { 
                ChangeProperty(ref hasDefaultAction, value, nameof(HasDefaultAction));
            }
        }

        private bool hasDefaultAction = false;


        /// <summary>
        /// Hidden while HasDefaultAction is false. Clearing that flag leaves this value in place.
        /// </summary>
        [PropertyHiddenByValue(nameof(HasDefaultAction), false)]
        [WritableValue]
        [PropertyClassification(20, "Default Action", new string[] { "Default Action" })]
        public DefaultActionButtonInfo DefaultAction
        {
            get { return defaultAction; }
            set
            {
                ChangeProperty(ref defaultAction, value , nameof(DefaultAction));
            }
        }

        private DefaultActionButtonInfo defaultAction = null;
    }
}
