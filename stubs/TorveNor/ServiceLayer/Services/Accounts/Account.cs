// Stand-in for the platform's account data type: not the maker's code.
using System;

namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class Account
    {
        public string AccountID { get; set; }
        public string EntityName { get; set; }
        public string EmailAddress { get; set; }
        public DateTime CreatedOnDate { get; set; }
        public bool CanUsePortal { get; set; }
        public bool IsActive { get; set; }
        public bool NeverExpires { get; set; }
        public bool IsConfirmed { get; set; }
        public UserAuthenticationType AuthenticationType { get; set; }
    }
}
