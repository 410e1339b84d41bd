// Stand-in for the platform framework's description of a data type: not the maker's code. Two
// descriptions are equal when they name the same type.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DecisionsType
    {
        public string FullName { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as DecisionsType;
            return other != null && other.FullName == FullName;
        }

        public override int GetHashCode()
        {
            return (FullName ?? "").GetHashCode();
        }

        public static bool operator ==(DecisionsType a, DecisionsType b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(DecisionsType a, DecisionsType b)
        {
            return !(a == b);
        }
    }
}
