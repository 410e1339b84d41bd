/*
 * Holds one gradient stop and tells bound views when its colour or offset changes, by raising
 * PropertyChanged from each setter.
 */
using System.ComponentModel;

namespace Decisions.Silverlight.UI.Utilities
{
    /// <summary>
    /// One stop of a designer gradient: a colour name and its offset between 0 and 1.
    /// </summary>
    public class DesignerGradient : INotifyPropertyChanged
    {
        private string color;
        private double offset;

        public string Color
        {
            get { return this.color; }
            set
            {
                this.color = value;
                this.OnPropertyChanged("Color");
            }
        }

        public double Offset
        {
            get { return this.offset; }
            set
            {
                // Any value is stored, including values outside 0 to 1, and the event fires even
                // when the new value equals the old one.
                this.offset = value;
                this.OnPropertyChanged("Offset");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
