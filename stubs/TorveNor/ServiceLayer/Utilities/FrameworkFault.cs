// Stand-in for the platform framework's FrameworkFault: not the maker's code.
namespace TorveNor.ServiceLayer.Utilities
{
    public partial class FrameworkFault
    {
    }
}
