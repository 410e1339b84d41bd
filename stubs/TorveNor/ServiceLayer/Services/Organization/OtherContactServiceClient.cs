// Stand-in for the platform's OtherContact service client: not the maker's code. Answers from the
// "othercontacts" table of TorveNor.StandIn.PlatformStore (see ContactBook).
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class OtherContactServiceClient
    {
        public void AddOtherContact(AbstractUserContext userContext, OtherContact item, string ownerId)
        {
            ContactBook<OtherContact>.Add("othercontacts", item, ownerId);
        }

        public OtherContact AddOtherContactFromEditorContext(AbstractUserContext userContext, string editingContextId, string ownerId)
        {
            return ContactBook<OtherContact>.AddFromEditorContext("othercontacts", userContext, editingContextId, ownerId);
        }

        /// <summary>The owner's entries; the stand-in keeps no per-entry permissions, so read-only or not they are all given.</summary>
        public OtherContact[] GetPermittedOtherContactsForOwner(AbstractUserContext userContext, string ownerId, bool readOnly)
        {
            return ContactBook<OtherContact>.ForOwner("othercontacts", ownerId);
        }
    }
}
