// Stand-in for the platform framework's AccountSearchReturn: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class AccountSearchReturn
    {
    }
}
