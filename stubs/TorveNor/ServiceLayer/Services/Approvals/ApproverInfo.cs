// Stand-in for the platform framework's ApproverInfo: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApproverInfo
    {
    }
}
