// Stand-in for the platform framework's CountersChartInfo: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public partial class CountersChartInfo : TorveNor.Design.Report.ChartInfo
    {
        public CountersChartInfo() { ChartType = ChartType.CountersChart; }
    }
}
