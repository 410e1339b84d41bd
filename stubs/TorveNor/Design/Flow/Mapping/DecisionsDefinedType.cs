// Stand-in for the platform framework's DecisionsDefinedType: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DecisionsDefinedType
    {
    }
}
