/*
 * Describes a password input component: the mask character and the allowed length range, with
 * StaticInput overridden as a hidden plain property. Both length properties are bounded by
 * attribute rules built from the public constants, and each length setter notifies both lengths.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{

	public sealed class SilverPasswordBox : DataContentBase<object,string> 
	{
        private SilverPasswordChar passwordChar = SilverPasswordChar.Star;
        private int minimumLength = 0;
        private int maximumLength;
        private bool staticInput;

        /// <summary>
        /// These are the bounds passed to NumberAboveRule and NumberBelowRule on both length
        /// properties; the backing fields themselves both start at 0.
        /// </summary>
        public const int Minimum_Length = -1;
        public const int Maximum_Length = 65535;

        [PropertyHidden()]
        public override bool StaticInput
        {
            get => staticInput;
            set => staticInput = value;
        }


        [PropertyClassification(5, "PasswordChar", new string[] { "Data" })]
        [WritableValue()]
		public SilverPasswordChar PasswordChar 
		{
            get { return passwordChar; }
			set { passwordChar = value; OnPropertyChanged("PasswordChar"); }	
		}


        [PropertyClassification(6, "Passowrd Minimum Length", new string[] { "Data" })]
        [WritableValue()]
        [NumberBelowRule(Maximum_Length)]
        [NumberAboveRule(Minimum_Length)]
        public int MinimumLength 
		{
            get { return minimumLength; }
            set
            {
                // Equal values return early, so no needless notification is raised. Both length
                // names are raised so listeners of either bound re-read the pair.
                if (minimumLength == value) return;
                minimumLength = value; OnPropertyChanged(nameof(MinimumLength)); OnPropertyChanged(nameof(MaximumLength));
            }
        }

        [PropertyClassification(7, "Password Maximum Length", new string[] { "Data" })]
        [WritableValue()]
        [NumberAboveRule(Minimum_Length)]
        [NumberBelowRule(Maximum_Length)]
        public int MaximumLength 
		{
			get { return maximumLength; }
            set
            {
                if (maximumLength == value) return;
                // Same pattern as MinimumLength: unchanged values are skipped and both names are
                // notified.
                maximumLength = value; OnPropertyChanged(nameof(MinimumLength)); OnPropertyChanged(nameof(MaximumLength));
            }
        }

	}
}
