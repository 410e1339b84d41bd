// Stand-in for the platform framework's NamedSessionServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class NamedSessionServiceClient
    {
    }
}
