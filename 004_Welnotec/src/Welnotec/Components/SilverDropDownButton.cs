/*
 * Holds the designer settings for a drop-down button component: the item names, which are checked
 * as outcome path names by attribute, and a text to show at the top. Both setters store the value
 * as given and raise a change notification named after the property, with no checks in code.
 */
using System;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Flow.CoreSteps;
using TorveNor;
using TorveNor.Design.Properties;
using TorveNor.Design.Flow;
using TorveNor.Utilities;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components {
    public sealed class SilverDropDownButton : ContentBase<Object>
    {

        private string[] items;
        [PropertyClassification(1, "Outcome Names", new string[] { "Data" })]
        [WritableValue]
        [OutcomePathNameValidation]
        public string[] Items
        {
            get
            {
                return this.items;
            }
            set
            {
                // The array reference is kept, not a copy, so later changes to the caller's array
                // show through here.
                this.items = value;
                this.OnPropertyChanged("Items");
            }
        }

        private string textAtTop;
        [PropertyClassification(2, "Specify Text At Top", new string[] { "Data" })]
        [WritableValue]
        public string TextAtTop
        {
            get
            {
                return this.textAtTop;
            }
            set
            {
                this.textAtTop = value;
                this.OnPropertyChanged("TextAtTop");
            }
        }

    }
}
