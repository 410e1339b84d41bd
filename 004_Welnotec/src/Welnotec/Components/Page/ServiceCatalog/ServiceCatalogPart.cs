/*
 * Extends SilverPart with one stored UseOldStyle flag under Style Info, false by default. Its
 * setter raises PropertyChanged on every assignment, whether or not the value changed.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components.Page.ServiceCatalog
{
    public class ServiceCatalogPart : SilverPart
    {
        bool useOldStyle = false;

        [WritableValue]
        [PropertyClassification(10, "Old Style", "Style Info")]
        public bool UseOldStyle
        {
            get
            {
                return useOldStyle;
            }
            set
            {
                useOldStyle = value;
                OnPropertyChanged("UseOldStyle");
            }
        }
    }
}
