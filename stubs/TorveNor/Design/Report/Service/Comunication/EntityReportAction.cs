// Stand-in for the platform framework's EntityReportAction: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class EntityReportAction
    {
    }
}
