/*
 * Design-time settings for an incremental search part: a component name that must not be empty,
 * whether descriptions are searched in results, and whether to search all types or a chosen list
 * of type names. Type, ComponentName and SearchAllTypes notify on each assignment.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.CoreSteps.DataManipulation;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Utilities.validation.Rules;
using System;


namespace Welnotec.Components.Page
{
    public class IncrementalSearchPart : SilverPart
    {
        private string[] type;
        /// <summary>
        /// Choices come from AllTypes, and the editor shows or hides this list according to the
        /// SearchAllTypes value.
        /// </summary>
        [StringList("AllTypes")]
        [PropertyHiddenByValue("SearchAllTypes", true, true)]
        [WritableValue]
        [PropertyClassification(3, "Select Type", new string[] { "Search Configuration" })]
        public string[] Type
        {
            get { return type; }
            set { type = value; OnPropertyChanged("Type"); }
        }

        public string componentName;

        private bool showDescription;

        [PropertyClassification(0, "Search Description in result", new string[] { "Search Configuration" })]
        [WritableValue]
        public bool ShowDescription
        {
            get { return showDescription; }
            set { showDescription = value; }
        }

        [PropertyClassification(0, "Name", new string[] { "Common" })]
        [EmptyStringRule()]
        [WritableValue]
        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; OnPropertyChanged("ComponentName"); }
        }

        public bool searchAllTypes;
        [WritableValue]
        [PropertyClassification(1, "Search in All Types", new string[] { "Search Configuration" })]
        public bool SearchAllTypes
        {
            get { return searchAllTypes; }
            set { searchAllTypes = value; OnPropertyChanged("SearchAllTypes"); }

        }
    }
}
