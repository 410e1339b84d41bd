// Stand-in for the platform framework's folder entity: not the maker's code.

namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class Folder
    {
    }
}
