/*
 * Map search part that adds one setting to SilverPart, SearchInternet, shown under the Label
 * category. Its setter raises a change notification on every assignment, even when the value is
 * unchanged.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor;


namespace Welnotec.Components.Page
{
    public class GoogleMapSearch : SilverPart
    {
        public bool searchInternet;

        [PropertyClassification(0, "Search Internet", new string[] { "Label" })]
        [WritableValue]
        public bool SearchInternet
        {
            get { return searchInternet; }
            set 
            {
                searchInternet = value; 
                OnPropertyChanged("SearchInternet"); 
            }
        }
    }
}
