// Stand-in for the platform framework's ElementOutputTypeDescription: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementOutputTypeDescription
    {
    }
}
