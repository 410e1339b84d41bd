// Stand-in for the platform framework's TaggingServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Tagging
{
    public partial class TaggingServiceClient
    {
    }
}
