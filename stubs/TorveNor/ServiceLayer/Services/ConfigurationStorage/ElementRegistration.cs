// Stand-in for the platform framework's ElementRegistration: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementRegistration
    {
    }
}
