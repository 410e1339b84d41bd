// Stand-in for the platform framework's CounterChartInfo: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public partial class CounterChartInfo : TorveNor.Design.Report.ChartInfo
    {
        public CounterChartInfo() { ChartType = ChartType.CounterChart; }
    }
}
