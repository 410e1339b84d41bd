// Stand-in for the platform framework's reference to a stored file: not the maker's code.

namespace TorveNor.ServiceLayer.Services.FileReference
{
    public partial class FileReference
    {
    }
}
