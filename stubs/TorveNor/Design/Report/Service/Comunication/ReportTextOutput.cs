// Stand-in for the platform's text or blurb entry of a report row: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportTextOutput
    {
        public string ItemText { get; set; }
        public string AggregationName { get; set; }
        public string DataPartName { get; set; }
        public ReportTextOutputRow[] Rows { get; set; }
    }
}
