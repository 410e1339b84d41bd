// Stand-in for the platform framework's FileReferenceServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.FileReference
{
    public partial class FileReferenceServiceClient
    {
    }
}
