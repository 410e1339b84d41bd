// Stand-in for the platform framework's InstantMessengerServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class InstantMessengerServiceClient
    {
    }
}
