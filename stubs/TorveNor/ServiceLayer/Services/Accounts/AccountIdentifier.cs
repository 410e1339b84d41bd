// Stand-in for the platform framework's AccountIdentifier: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class AccountIdentifier
    {
    }
}
