// Stand-in for the platform framework's PhoneServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class PhoneServiceClient
    {
    }
}
