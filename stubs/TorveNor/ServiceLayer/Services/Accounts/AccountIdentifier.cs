// Stand-in for the platform's account name and ID: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class AccountIdentifier
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
