// Stand-in for the platform framework's text-match kind of its queries: not the maker's code.
namespace TorveNor.Data.ORMapper
{
    public enum QueryMatchType
    {
        Anywhere,
        StartsWith,
        Exact
    }
}
