// Stand-in for the platform framework's TextAlignment: not the maker's code.
namespace TorveNor.Design.Report
{
    public enum TextAlignment
    {
        Left
    }
}
