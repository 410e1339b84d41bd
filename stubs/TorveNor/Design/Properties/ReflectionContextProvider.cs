// Stand-in for the platform framework's ReflectionContextProvider: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ReflectionContextProvider
    {
    }
}
