// Stand-in for the platform framework's OtherContactServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class OtherContactServiceClient
    {
    }
}
