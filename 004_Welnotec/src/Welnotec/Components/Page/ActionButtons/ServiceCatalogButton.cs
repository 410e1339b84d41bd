/*
 * Configures an action button linked to a service catalog item. The hidden CatalogItemId holds the
 * link, and CatalogItemName is its read-only label, whose visibility follows HasCatalogItemId.
 */
using Welnotec.Components.Page.ActionButtons;

using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page.ActionButtons
{
    public sealed class ServiceCatalogButton : ActionButtonBase
    {
        private string catalogItemId;
        [PropertyHidden]
        [WritableValue]
        public string CatalogItemId
        {
            get
            {
                return catalogItemId;
            }
            set
            {
                // An assignment equal to the current value returns early without notifying.
                if (catalogItemId == value)
                    return;

                catalogItemId = value;

                
                OnPropertyChanged("CatalogItemId");
            }
        }

        [ReadonlyEditor()]
        [PropertyHiddenByValue("HasCatalogItemId", false)]
        [WritableValue]
        [PropertyClassification(10, "Catalog Item", "Link Information")]  
        public string CatalogItemName { get; set; }

        [PropertyHidden]
        public bool HasCatalogItemId
        {
            get
            {
                // Null, empty or whitespace-only ids count as no catalog item.
                return !string.IsNullOrWhiteSpace(catalogItemId);
            }
        }
    }
}
