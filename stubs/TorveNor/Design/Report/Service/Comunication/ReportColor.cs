// Stand-in for the platform's named colour of a report: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportColor
    {
        public string ColorName { get; set; }
    }
}
