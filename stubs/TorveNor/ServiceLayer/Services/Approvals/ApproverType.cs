// Stand-in for the platform framework's ApproverType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApproverType
    {
    }
}
