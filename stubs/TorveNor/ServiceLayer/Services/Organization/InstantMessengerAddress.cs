// Stand-in for the platform framework's InstantMessengerAddress: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class InstantMessengerAddress
    {
    }
}
