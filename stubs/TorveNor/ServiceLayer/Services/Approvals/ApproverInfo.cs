// Stand-in for the platform's approver of an approval level: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public partial class ApproverInfo
    {
        public string Name { get; set; }
        public ApproverType Type { get; set; }
    }
}
