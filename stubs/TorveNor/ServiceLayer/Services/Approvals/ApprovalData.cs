// Stand-in for the platform's level of an approval chain: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApprovalData
    {
        public HowManyApprovers HowManyApprovers { get; set; }
        public ApproverInfo[] Approvers { get; set; } = new ApproverInfo[0];
    }
}
