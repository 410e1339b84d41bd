// Stand-in for the platform framework's ServiceCatalogServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceCatalog
{
    public partial class ServiceCatalogServiceClient
    {
    }
}
