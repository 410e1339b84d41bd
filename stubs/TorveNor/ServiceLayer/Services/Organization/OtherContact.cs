// Stand-in for the platform framework's OtherContact: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class OtherContact
    {
    }
}
