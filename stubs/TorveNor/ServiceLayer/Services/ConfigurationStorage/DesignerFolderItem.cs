// Stand-in for the platform framework's DesignerFolderItem: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class DesignerFolderItem
    {
    }
}
