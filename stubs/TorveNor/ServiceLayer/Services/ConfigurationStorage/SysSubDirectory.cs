// Stand-in for the platform framework's SysSubDirectory: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class SysSubDirectory
    {
    }
}
