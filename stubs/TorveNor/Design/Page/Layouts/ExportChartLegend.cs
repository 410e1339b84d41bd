// Stand-in for the platform framework's printed chart legend element (tied to a chart by its part id): not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportChartLegend : ExportElement
    {
        public string ChartPartId { get; set; }
    }
}
