// Stand-in for the platform framework's ShortcutInfo: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ShortcutInfo
    {
    }
}
