// Stand-in for the platform's Address service client: not the maker's code. Answers from the
// "addresses" table of TorveNor.StandIn.PlatformStore (see ContactBook).
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class AddressServiceClient
    {
        public void AddAddress(AbstractUserContext userContext, Address item, string ownerId)
        {
            ContactBook<Address>.Add("addresses", item, ownerId);
        }

        public Address AddAddressFromEditorContext(AbstractUserContext userContext, string editingContextId, string ownerId)
        {
            return ContactBook<Address>.AddFromEditorContext("addresses", userContext, editingContextId, ownerId);
        }

        /// <summary>The owner's entries; the stand-in keeps no per-entry permissions, so read-only or not they are all given.</summary>
        public Address[] GetPermittedAddressesForOwner(AbstractUserContext userContext, string ownerId, bool readOnly)
        {
            return ContactBook<Address>.ForOwner("addresses", ownerId);
        }
    }
}
