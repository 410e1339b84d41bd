// Stand-in for the platform's group data type and membership record: not the maker's code.
using System.Collections.Generic;

namespace TorveNor.ServiceLayer.Services.Groups
{
    public partial class Group
    {
        public string GroupId { get; set; }
        public string EntityName { get; set; }
        /// <summary>The IDs of the accounts in the group.</summary>
        public List<string> AccountIDs { get; set; } = new List<string>();
    }
}
