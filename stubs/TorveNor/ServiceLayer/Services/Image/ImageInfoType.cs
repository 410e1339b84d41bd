// Stand-in for the platform framework's ImageInfoType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Image
{
    public enum ImageInfoType
    {
        ByteData,
        DocumentId,
        StoredImageId,
        Url
    }
}
