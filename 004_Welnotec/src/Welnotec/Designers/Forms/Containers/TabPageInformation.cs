/*
 * A writable tab page entry with a header that raises change events, plus an internal page ID.
 * Null headers read as an empty string, and blank ones display as "n/a".
 */
using System.ComponentModel;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Designers.Forms.Containers
{
    [WritableAttribute]
    public sealed class TabPageInformation : INotifyPropertyChanged
    {
        [PropertyHidden]
        internal string PageId { get; private set; }

        private string header = string.Empty;
        
        [WritableValue]
        public string Header
        {
            // A null stored header reads as an empty string.
            get { return this.header ?? string.Empty; }
            set
            {
                // The raw field is compared, so null and an empty string count as different values
                // here.
                if (header == value)
                    return;

                this.header = value;
                this.OnPropertyChanged("Header");
            }
        }

        public TabPageInformation()
        {
            this.PageId = string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public override string ToString()
        {
            // Blank or whitespace headers are shown as "n/a" in lists and pickers.
            return string.IsNullOrWhiteSpace(this.header) ? "n/a" : this.header;
        }
    }
}
