// Stand-in for the platform framework's HowManyApprovers: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Approvals
{
    public enum HowManyApprovers
    {
        All,
        Any
    }
}
