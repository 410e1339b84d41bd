// Stand-in for the platform's view settings of a report: paging, text filter, groupings and sorts: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportViewConfiguration
    {
        public int RowsPerPage { get; set; }
        public string TextFilter { get; set; }
        public string[] Groups { get; set; } = new string[0];
        public string[] Sorts { get; set; } = new string[0];
        public ReportColumnInfo[] Columns { get; set; } = new ReportColumnInfo[0];
    }
}
