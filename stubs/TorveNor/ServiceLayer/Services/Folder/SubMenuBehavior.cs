// Stand-in for the platform framework's SubMenuBehavior: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class SubMenuBehavior
    {
    }
}
