// Stand-in for the platform's page of a report view: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportViewResult
    {
        public ReportRow[] Rows { get; set; } = new ReportRow[0];
        public ReportColumnInfo[] Columns { get; set; } = new ReportColumnInfo[0];
        public int PageIndex { get; set; }
        public int PageCount { get; set; }
        public int RowCount { get; set; }
        public ReportTextOutput[] TextOutput { get; set; }
        public ReportTextOutput[] BlurbOutput { get; set; }
    }
}
