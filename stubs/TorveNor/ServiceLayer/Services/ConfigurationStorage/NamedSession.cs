// Stand-in for the platform framework's NamedSession: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class NamedSession
    {
    }
}
