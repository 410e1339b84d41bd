/*
 * Describes a single-line text input whose text is the base DefaultValue, shown in the grid as
 * Text. StaticInput is kept in a local field rather than the base, and the Text setter checks it:
 * the assigned value is kept only when static input is on. It also carries a maximum length, where
 * zero means the 65535 limit, and a flag for selecting the text on focus.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public sealed class SilverTextBox : DataContentBase<object, string>
    {
        public const int Minimum_Length = 0;
        /// <summary>
        /// Fallback limit that MaximumNumber returns when no limit is stored.
        /// </summary>
        public const int Maximum_Length = 65535;

        private bool autoSelectOnFocus = true;
        private bool staticinput;
        private int maximumNumber;

        [WritableValue]
        [PropertyClassification(5, "Static Input", new string[] { "Data" })]
        public override bool StaticInput
        {
            get
            {
                return this.staticinput;
            }
            set
            {
                // Stored in this class's field, not through base.StaticInput, with its own
                // notification.
                this.staticinput = value;
                this.OnPropertyChanged("StaticInput");
            }
        }

        [WritableValue]
        [PropertyClassification(6, "Text", new string[] { "Data" })]
        [PropertyHiddenByValue("StaticInput", true, false)]
        public string Text
        {
            get
            {
                return !string.IsNullOrEmpty(DefaultValue) ? this.DefaultValue : string.Empty;
            }
            set
            {
                // With StaticInput off, any assigned text is discarded and DefaultValue becomes
                // empty. For example, setting Text = "abc" while StaticInput is false leaves Text
                // reading "".
                if (!this.StaticInput)
                    this.DefaultValue = string.Empty;
                else
                    this.DefaultValue = value;

                this.OnPropertyChanged("Text");
            }
        }

        [WritableValue]
        [PropertyHidden]
        public override string DefaultValue
        {
            get { return base.DefaultValue; }
            set { base.DefaultValue = value; }
        }

        [WritableValue]
        [PropertyClassification(7, "Maximum Length", new string[] { "Data" })]
        public int MaximumNumber
        {
            get
            {
                // A stored 0, which is also the field's initial value, reads as 65535, so an unset
                // limit means the maximum; any other value, including a negative one, is returned
                // as stored.
                if (maximumNumber == 0) return Maximum_Length; else return maximumNumber;
            }
            set
            {
                maximumNumber = value;
                this.OnPropertyChanged("MaximumNumber");
            }
        }

        [WritableValue]
        [PropertyClassification(10, "Auto Select on Focus", new string[] { "Behavior" })]
        public bool AutoSelectOnFocus
        {
            get { return this.autoSelectOnFocus; }
            set
            {
                // An unchanged value returns early, so no redundant notification is raised.
                if (autoSelectOnFocus == value)
                    return;
                this.autoSelectOnFocus = value;
                this.OnPropertyChanged("AutoSelectOnFocus");
            }
        }
    }
}
