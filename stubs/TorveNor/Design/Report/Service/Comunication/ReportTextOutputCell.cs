// Stand-in for the platform's cell of a text report row: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportTextOutputCell
    {
        public string AggregationName { get; set; }
        public string DataValue { get; set; }
        public string DataPartName { get; set; }
    }
}
