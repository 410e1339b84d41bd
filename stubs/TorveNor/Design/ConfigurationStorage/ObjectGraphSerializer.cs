// Stand-in for the platform framework's ObjectGraphSerializer: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public partial class ObjectGraphSerializer
    {
    }
}
