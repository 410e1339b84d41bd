// Stand-in for the platform framework's EmailAddressServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class EmailAddressServiceClient
    {
    }
}
