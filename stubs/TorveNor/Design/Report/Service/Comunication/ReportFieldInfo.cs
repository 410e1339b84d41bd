// Stand-in for the platform's field of a report: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportFieldInfo
    {
        public string Name { get; set; }
        public string FullTypeName { get; set; }
    }
}
