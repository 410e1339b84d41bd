// Stand-in for the platform's ways of signing an account in: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Accounts
{
    public enum UserAuthenticationType
    {
        DB
    }
}
