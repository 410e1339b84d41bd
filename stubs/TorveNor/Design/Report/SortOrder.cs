// Stand-in for the platform framework's sort orders of report columns: not the maker's code.

namespace TorveNor.Design.Report
{
    public enum SortOrder
    {
        None
    }
}
