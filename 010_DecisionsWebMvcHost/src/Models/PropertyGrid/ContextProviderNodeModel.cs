/*
 * A data-contract wrapper that serializes a ContextProviderNode together with its path and its
 * editing context id.
 */
using TorveNor.Design.Properties;
using System.Runtime.Serialization;

namespace Decisions.Web.Mvc.Host.Models.PropertyGrid
{
    [DataContract]
    public class ContextProviderNodeModel
    {
        [DataMemberAttribute]
        public ContextProviderNode ContextProviderNode { get; set; }

        [DataMemberAttribute]
        public string[] Path { get; set; }

        [DataMemberAttribute]
        public string EditingContextID { get; set; }
    }
}
