// Stand-in for the platform's system folders: not the maker's code. Each is a root folder of that
// name.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public enum SystemFolder
    {
        Components,
        Shared
    }
}
