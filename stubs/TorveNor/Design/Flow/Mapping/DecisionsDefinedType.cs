// Stand-in for the platform's type defined in the designer: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DecisionsDefinedType : DecisionsType
    {
        public string DefinitionId { get; set; }
    }
}
