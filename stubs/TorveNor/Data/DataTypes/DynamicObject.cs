// Stand-in for the platform's object of a type defined in the designer: not the maker's code.
using TorveNor.Design.Flow.Mapping;
namespace TorveNor.Data.DataTypes
{
    public partial class DynamicObject
    {
        public DecisionsDefinedType Type { get; set; }
    }
}
