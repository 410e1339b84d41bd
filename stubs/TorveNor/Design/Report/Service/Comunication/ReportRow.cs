// Stand-in for the platform's row of a report: not the maker's code.
using TorveNor.ServiceLayer.Services.ContextData;
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportRow
    {
        public DataPair[] Data { get; set; } = new DataPair[0];
        public EntityReportAction[] EntityActions { get; set; } = new EntityReportAction[0];
        public string PreviewText { get; set; }
        public ReportColors RowColors { get; set; }
        public DataPair[] CellColors { get; set; } = new DataPair[0];
    }
}
