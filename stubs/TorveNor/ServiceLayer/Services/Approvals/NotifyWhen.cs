// Stand-in for the platform framework's NotifyWhen: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public enum NotifyWhen
    {
        AfterEachApproval,
        Never,
        OnCompletion,
        OnRejection
    }
}
