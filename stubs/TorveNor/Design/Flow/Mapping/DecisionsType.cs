// Stand-in for the platform framework's DecisionsType: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DecisionsType
    {
    }
}
