/*
 * Declares the settings of a folder header data page part, each exposed to the designer as a
 * writable property that raises a change notice only when its value actually changes. Two settings
 * in the Data Grid category control updating through a named notification group. Two in Folder
 * Header Data Settings control whether actions show and whether the part is shown when there is no
 * header data. The backing fields sit after the properties that use them, but their initial values
 * still apply before any setter runs.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;
using Decisions.Silverlight.Components.Controls.SCharts;
using Decisions.Silverlight.UI.Controls;

namespace Welnotec.Components.Page
{
    public class FolderHeaderDataPart : SilverPart
    {
        [PropertyClassification(10, "Use notifications to update", new string[1] { "Data Grid" }), WritableValue]
        public bool UseBusToUpdate
        {
            get
            {
                return useBus;
            }
            set
            {
                if (useBus == value) return;
                useBus = value;
                OnPropertyChanged("UseBusToUpdate");
            }
        }

        private string busName = "SelectionBus";
        /// <summary>
        /// Its visibility in the designer depends on UseBusToUpdate; the group name defaults to
        /// SelectionBus.
        /// </summary>
        [WritableValue, PropertyClassification(20, "Notification group", new string[1] { "Data Grid" }), PropertyHiddenByValue("UseBusToUpdate", true, false)]
        public string BusName
        {
            get
            {
                return busName;
            }
            set
            {
                if (busName == value) return;
                busName = value;
                OnPropertyChanged("BusName");
            }
        }

        private bool useBus = false;
        [PropertyClassification(0, "Show Actions", new string[1] { "Folder Header Data Settings" }), WritableValue]
        public bool ShowActions
        {
            get
            {
                return showActions;
            }
            set
            {
                if (showActions == value) return;
                showActions = value;
                OnPropertyChanged("ShowActions");
            }
        }

        private bool showActions = true;
        [PropertyClassification(1, "Don't Show For No Header Data", new string[] { "Folder Header Data Settings" }), WritableValue]
        public bool NoHeaderData
        {
            get
            {
                return noHeaderData;
            }
            set
            {
                if (noHeaderData == value) return;
                noHeaderData = value;
                OnPropertyChanged("NoHeaderData");
            }
        }
        private bool noHeaderData = false;

    }
}
