// Stand-in for the platform framework's Address: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class Address
    {
    }
}
