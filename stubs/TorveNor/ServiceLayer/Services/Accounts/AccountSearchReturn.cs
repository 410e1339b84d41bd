// Stand-in for the platform's account search result: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class AccountSearchReturn
    {
        public AccountIdentifier[] AccountIdentifiers { get; set; } = new AccountIdentifier[0];
    }
}
