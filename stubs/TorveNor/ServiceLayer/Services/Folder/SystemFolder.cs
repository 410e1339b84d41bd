// Stand-in for the platform framework's well-known system folders: not the maker's code.

namespace TorveNor.ServiceLayer.Services.Folder
{
    public enum SystemFolder
    {
        Shared
    }
}
