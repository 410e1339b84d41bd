/*
 * Design-time settings for a steps display that takes its list either from named input data or
 * from a static list typed into the designer, plus the data name of the current step.
 * StaticListItems chooses between the two sources. Turning it off discards the static list, and
 * Items never returns null, so callers can enumerate it without a check.
 */
namespace Welnotec.Components
{
    public class SilverFormSteps : ContentBase<object>
    {
        [TorveNor.Design.Properties.PropertyClassification(1, "Selected Item DataName", "Input Data")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public string CurrentStepDataName
        {
            get { return this.currentStepDataName; }
            set { this.currentStepDataName = value; this.OnPropertyChanged("CurrentStepDataName"); }
        }
        [TorveNor.Design.Properties.PropertyClassification(0, "List Items DataName", "Input Data")]
        [TorveNor.Design.Properties.PropertyHiddenByValue("StaticListItems", true, true)]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public string InputDataName
        {
            get { return this.inputDataName; }
            set { this.inputDataName = value; this.OnPropertyChanged("InputDataName"); }
        }

        [TorveNor.Design.Properties.PropertyClassification(2, "Static List Items", "Input Data")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public bool StaticListItems
        {
            get
            {
                return this.staticListItems;
            }
            set
            {
                // Switching static items off clears the stored list first, so turning it back on
                // starts from an empty list, not the old entries. This also raises the Items
                // change event before the StaticListItems one.
                if (!value)
                    this.Items =null;
                this.staticListItems = value;
                this.OnPropertyChanged("StaticListItems");
            }
        }
        [TorveNor.Design.Properties.PropertyClassification(3, "List Items", "Input Data")]
        [TorveNor.Design.Properties.PropertyHiddenByValue("StaticListItems", true, false)]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public string[] Items
        {
            get
            {
                // A null field reads as a new empty array; a caller that changes that array does
                // not change the stored list.
                return (this.items ?? new string[0]);
            }
            set
            {
                this.items = value;
                this.OnPropertyChanged("Items");
            }
        }
        private string[] items=null;
        private bool staticListItems=false;
        private string currentStepDataName;
        private string inputDataName;
    }
}
