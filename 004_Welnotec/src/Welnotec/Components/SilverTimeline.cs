/*
 * Describes a timeline component that holds an ordered array of step names and the name of the
 * current step. Both are stored as given, null included, and raise a change notification on each
 * set. This class does not tie CurrentStep to an entry of Steps; it stays a free string.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverTimeline : ContentBase<object>
    {
        private string[] steps;
        private string currentStep;
        #region Properties

        [PropertyClassification(0, "Steps", new string[] { "Data" })]
        [WritableValue]
        public string[] Steps
        {
            get { return this.steps; }
            set
            {
                this.steps = value;
                this.OnPropertyChanged("Steps");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Current step", new string[] { "Data" })]
        public string CurrentStep
        {
            get { return this.currentStep; }
            set
            {
                this.currentStep = value;
                this.OnPropertyChanged("CurrentStep");
            }
        }

        #endregion Properties
    }
}
