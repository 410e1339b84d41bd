// Stand-in for the platform framework's IntersectFilter: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class IntersectFilter
    {
    }
}
