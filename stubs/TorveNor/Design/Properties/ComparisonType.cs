// Stand-in for the platform framework's comparisons of conditional designer attributes: not the maker's code.
namespace TorveNor.Design.Properties
{
    public enum ComparisonType
    {
        Equal
    }
}
