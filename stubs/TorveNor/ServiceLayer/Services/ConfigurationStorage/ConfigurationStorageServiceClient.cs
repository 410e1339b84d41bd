// Stand-in for the platform framework's ConfigurationStorageServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ConfigurationStorageServiceClient
    {
    }
}
