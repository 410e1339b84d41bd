// Stand-in for the platform's tabular result (log rows and their columns): not the maker's code.
using TorveNor.Design.Report.Service.Comunication;
namespace TorveNor.ServiceLayer.Services.Contract.Data
{
    public partial class ResultData
    {
        public ReportColumnInfo[] Columns { get; set; } = new ReportColumnInfo[0];
        public ReportRow[] Rows { get; set; } = new ReportRow[0];
    }
}
