/*
 * Describes a slider whose current value is the base DefaultValue, with Min and Max starting at 0
 * and 99. Each of the three setters raises change notifications for all three properties, so
 * anything depending on how they relate is refreshed whichever one changes. The setters store
 * values as given, without clamping the value between the bounds. StaticInput is hidden from the
 * grid and kept in a local field.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public sealed class SilverSlider : DataContentBase<object, double>
    {
        private double min = 0.0;
        private double max = 99.0;

        private bool staticInput;
        [PropertyHidden]
        public override bool StaticInput { get => staticInput; set => staticInput = value; }

        [PropertyClassification(5, "Min", new string[] { "Data" })]
        [WritableValue]
        public double Min
        {
            get { return this.min; }
            set
            {
                this.min = value;
                this.OnPropertyChanged("Min");
                this.OnPropertyChanged("Max");
                this.OnPropertyChanged("DefaultValue");
            }
        }

        [PropertyClassification(6, "Max", new string[] { "Data" })]
        [WritableValue]
        public double Max
        {
            get { return this.max; }
            set
            {
                this.max = value;
                this.OnPropertyChanged("Max");
                this.OnPropertyChanged("Min");
                this.OnPropertyChanged("DefaultValue");
            }
        }

        [PropertyClassification(7, "Value", new string[] { "Data" })]
        [WritableValue]
        public override double DefaultValue
        {
            // Reads and writes go to the base storage; the override adds only the grid
            // classification and the extra Min and Max notifications.
            get { return base.DefaultValue; }
            set
            {
                base.DefaultValue = value;
                this.OnPropertyChanged("DefaultValue");
                this.OnPropertyChanged("Min");
                this.OnPropertyChanged("Max");
            }
        }
    }
}
