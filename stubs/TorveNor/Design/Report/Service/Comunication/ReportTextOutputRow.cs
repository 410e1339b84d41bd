// Stand-in for the platform's row of a text report entry: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportTextOutputRow
    {
        public ReportTextOutputCell[] Cells { get; set; } = new ReportTextOutputCell[0];
    }
}
