// Stand-in for the platform framework's ImageServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Image
{
    public partial class ImageServiceClient
    {
    }
}
