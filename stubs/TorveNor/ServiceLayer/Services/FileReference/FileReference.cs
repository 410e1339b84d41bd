// Stand-in for the platform framework's FileReference: not the maker's code.
namespace TorveNor.ServiceLayer.Services.FileReference
{
    public partial class FileReference
    {
    }
}
