// Stand-in for the platform framework's ApprovalChain: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApprovalChain
    {
    }
}
