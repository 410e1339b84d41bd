// Stand-in for the platform framework's AddressServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class AddressServiceClient
    {
    }
}
