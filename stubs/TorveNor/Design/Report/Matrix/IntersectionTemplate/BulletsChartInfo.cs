// Stand-in for the platform framework's BulletsChartInfo: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public partial class BulletsChartInfo : TorveNor.Design.Report.ChartInfo
    {
        public BulletsChartInfo() { ChartType = ChartType.BulletChart; }
    }
}
