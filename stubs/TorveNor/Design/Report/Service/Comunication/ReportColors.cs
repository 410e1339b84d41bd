// Stand-in for the platform's colours of a report row or cell: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportColors
    {
        public ReportColor Background { get; set; }
        public ReportColor Foreground { get; set; }
        public ReportColor SelectedBackground { get; set; }
        public ReportColor SelectedForeground { get; set; }
    }
}
