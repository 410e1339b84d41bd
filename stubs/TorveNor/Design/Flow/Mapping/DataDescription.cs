// Stand-in for the platform framework's description of a named piece of data: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DataDescription
    {
        public DataDescription() { }

        public DataDescription(DecisionsType type, string name, bool isList, bool canBeNull, bool isOptional = false)
        {
            Type = type;
            Name = name;
            IsList = isList;
            CanBeNull = canBeNull;
            IsOptional = isOptional;
        }

        public DecisionsType Type { get; set; }
        public string Name { get; set; }
        public bool IsList { get; set; }
        public bool CanBeNull { get; set; }
        public bool IsOptional { get; set; }
        public bool IsComplexType { get; set; }
        public DataDescription[] ChildNodes { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public DataDescription ParentNode { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
