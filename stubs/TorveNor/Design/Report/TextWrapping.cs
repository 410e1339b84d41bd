// Stand-in for the platform framework's TextWrapping: not the maker's code.
namespace TorveNor.Design.Report
{
    public enum TextWrapping
    {
        Wrap
    }
}
