// Stand-in for the platform framework's kinds of approvers: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public enum ApproverType
    {
        User,
        Group,
        Relation
    }
}
