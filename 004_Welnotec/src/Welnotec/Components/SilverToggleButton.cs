/*
 * Describes a toggle whose checked state is the base DefaultValue, with captions for the two
 * states that start as "True" and "False". StaticInput is hidden from the grid and kept in a local
 * field. The DefaultValue override writes to the base and then raises its own notification, so the
 * grid's Is Checked entry refreshes.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverToggleButton : DataContentBase<object, bool>
    {
        /// <summary>
        /// Captions are stored as given; assigning null does not restore the initial text.
        /// </summary>
        private string trueText = "True";

        private string falseText = "False";

        private bool staticInput;
        [PropertyHidden]
        public override bool StaticInput { get => staticInput; set => staticInput = value; }

        [PropertyClassification(5, "True Text", new string[] { "Data" })]
        [WritableValue]
        public string TrueText
        {
            get
            {
                return this.trueText;
            }
            set
            {
                this.trueText = value;
                this.OnPropertyChanged("TrueText");
            }
        }

        [PropertyClassification(6, "False Text", new string[] { "Data" })]
        [WritableValue]
        public string FalseText
        {
            get
            {
                return this.falseText;
            }
            set
            {
                this.falseText = value;
                this.OnPropertyChanged("FalseText");
            }
        }

        [PropertyClassification(7, "Is Checked", new string[] { "Data" })]
        [WritableValue]
        public override bool DefaultValue
        {
            get { return base.DefaultValue; }
            set
            {
                // The base value is written first, so listeners of the notification read the new
                // state.
                base.DefaultValue = value;
                this.OnPropertyChanged("DefaultValue");
            }
        }
    }
}
