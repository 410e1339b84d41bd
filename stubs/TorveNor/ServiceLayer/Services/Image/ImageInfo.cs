// Stand-in for the platform framework's stored image reference: not the maker's code.

namespace TorveNor.ServiceLayer.Services.Image
{
    public partial class ImageInfo
    {
    }
}
