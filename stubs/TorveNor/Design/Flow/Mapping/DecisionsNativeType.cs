// Stand-in for the platform framework's DecisionsNativeType: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DecisionsNativeType
    {
    }
}
