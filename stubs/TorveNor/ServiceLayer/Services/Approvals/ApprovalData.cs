// Stand-in for the platform framework's ApprovalData: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApprovalData
    {
    }
}
