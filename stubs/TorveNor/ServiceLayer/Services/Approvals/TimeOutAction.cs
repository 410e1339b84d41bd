// Stand-in for the platform framework's TimeOutAction: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public enum TimeOutAction
    {
        Approved,
        Escalated,
        Rejected
    }
}
