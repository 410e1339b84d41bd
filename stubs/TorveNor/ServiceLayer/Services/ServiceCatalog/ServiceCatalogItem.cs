// Stand-in for the platform framework's ServiceCatalogItem: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceCatalog
{
    public partial class ServiceCatalogItem
    {
    }
}
