// Stand-in for the platform's group data type and membership record: not the maker's code. In the
// accounts namespace, where the CLI (008) names it.
using System.Collections.Generic;

namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class Group
    {
        public string GroupId { get; set; }
        public string EntityName { get; set; }
        /// <summary>The IDs of the accounts in the group.</summary>
        public List<string> AccountIDs { get; set; } = new List<string>();
    }
}
