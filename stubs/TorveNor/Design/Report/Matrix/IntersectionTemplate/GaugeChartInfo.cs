// Stand-in for the platform framework's GaugeChartInfo: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public partial class GaugeChartInfo : TorveNor.Design.Report.ChartInfo
    {
        public GaugeChartInfo() { ChartType = ChartType.Gauges; }
    }
}
