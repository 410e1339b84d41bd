// Stand-in for the platform's InstantMessengerAddress service client: not the maker's code. Answers from the
// "imaddresses" table of TorveNor.StandIn.PlatformStore (see ContactBook).
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class InstantMessengerServiceClient
    {
        public void AddInstantMessengerAddress(AbstractUserContext userContext, InstantMessengerAddress item, string ownerId)
        {
            ContactBook<InstantMessengerAddress>.Add("imaddresses", item, ownerId);
        }

        public InstantMessengerAddress AddInstantMessengerFromEditorContext(AbstractUserContext userContext, string editingContextId, string ownerId)
        {
            return ContactBook<InstantMessengerAddress>.AddFromEditorContext("imaddresses", userContext, editingContextId, ownerId);
        }

        /// <summary>The owner's entries; the stand-in keeps no per-entry permissions, so read-only or not they are all given.</summary>
        public InstantMessengerAddress[] GetPermittedInstantMessengerAddressesForOwner(AbstractUserContext userContext, string ownerId, bool readOnly)
        {
            return ContactBook<InstantMessengerAddress>.ForOwner("imaddresses", ownerId);
        }
    }
}
