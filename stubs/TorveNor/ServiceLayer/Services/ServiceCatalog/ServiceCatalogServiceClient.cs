// Stand-in for the platform's service catalog client: not the maker's code. Answers from the
// "servicecatalog" table of TorveNor.StandIn.PlatformStore (ServiceCatalogItem rows).
using System;
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.ServiceCatalog
{
    public partial class ServiceCatalogServiceClient
    {
        public ServiceCatalogItem GetByID(AbstractUserContext userContext, string id)
        {
            lock (PlatformStore.Sync)
            {
                ServiceCatalogItem item = PlatformStore.Table<ServiceCatalogItem>("servicecatalog").FirstOrDefault(i => i.Id == id);
                if (item == null)
                    throw new ArgumentException("No service catalog item " + id);
                return item;
            }
        }

        public ServiceCatalogItem[] GetServiceCatalogItemsByFolderId(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<ServiceCatalogItem>("servicecatalog").Where(i => i.FolderId == folderId).ToArray();
        }

        public void Save(AbstractUserContext userContext, ServiceCatalogItem item)
        {
            lock (PlatformStore.Sync)
            {
                var items = PlatformStore.Table<ServiceCatalogItem>("servicecatalog");
                items.RemoveAll(i => i.Id == item.Id);
                items.Add(item);
                PlatformStore.Save("servicecatalog");
            }
        }
    }
}
