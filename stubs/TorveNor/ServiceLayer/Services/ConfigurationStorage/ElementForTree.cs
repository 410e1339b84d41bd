// Stand-in for the platform framework's ElementForTree: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementForTree
    {
    }
}
