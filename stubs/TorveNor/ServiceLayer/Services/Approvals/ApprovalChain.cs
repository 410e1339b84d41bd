// Stand-in for the platform framework's approval chain entity: not the maker's code.

namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApprovalChain
    {
    }
}
