// Stand-in for the platform framework's ElementInputTypeDescription: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementInputTypeDescription
    {
    }
}
