// Stand-in for the platform framework's stored image reference: not the maker's code.

namespace TorveNor.ServiceLayer.Services.Image
{
    public partial class ImageInfo
    {
        public ImageInfoType ImageType { get; set; }
        public byte[] RawData { get; set; }
        public string ImageUrl { get; set; }
        public string ImageId { get; set; }
        public string DocumentId { get; set; }
    }
}
