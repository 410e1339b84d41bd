// Stand-in for the platform's image service client: not the maker's code. Answers from the
// "images" table of TorveNor.StandIn.PlatformStore ({Id, Data}).
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Image
{
    public partial class StoredImage
    {
        public string Id { get; set; }
        public byte[] Data { get; set; }
    }

    public partial class ImageServiceClient
    {
        public byte[] GetStoredImageById(AbstractUserContext userContext, string imageId)
        {
            lock (PlatformStore.Sync)
            {
                StoredImage image = PlatformStore.Table<StoredImage>("images").FirstOrDefault(i => i.Id == imageId);
                return image == null ? null : image.Data;
            }
        }
    }
}
