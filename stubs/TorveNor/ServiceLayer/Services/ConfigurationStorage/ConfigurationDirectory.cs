// Stand-in for the platform framework's ConfigurationDirectory: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ConfigurationDirectory
    {
    }
}
