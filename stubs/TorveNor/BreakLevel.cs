// Stand-in for the platform framework's BreakLevel: not the maker's code.
namespace TorveNor
{
    public enum BreakLevel
    {
        BreakOFFlow,
        Breaking,
        ContinueFlow,
        Error,
        Fatal,
        HardBreak,
        Level1,
        SoftBreak,
        Warning
    }
}
