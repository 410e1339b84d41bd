// Stand-in for the platform framework's validation severity: not the maker's code. The members
// are those the parts name.
namespace TorveNor
{
    public enum BreakLevel
    {
        Fatal,
        Error,
        Breaking,
        BreakOFFlow,
        Level1,
        ContinueFlow,
        Warning
    }
}
