// Stand-in for the platform framework's ChartInfo: not the maker's code.
namespace TorveNor.Design.Report
{
    public partial class ChartInfo
    {
    }
}
