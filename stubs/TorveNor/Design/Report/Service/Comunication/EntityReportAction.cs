// Stand-in for the platform's entity a report row stands for: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class EntityReportAction
    {
        public string EntityID { get; set; }
        public string EntityTypeName { get; set; }
    }
}
