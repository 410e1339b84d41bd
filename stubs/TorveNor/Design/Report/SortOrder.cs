// Stand-in for the platform framework's SortOrder: not the maker's code.
namespace TorveNor.Design.Report
{
    public enum SortOrder
    {
        None
    }
}
