// Stand-in for the platform's Phone service client: not the maker's code. Answers from the
// "phones" table of TorveNor.StandIn.PlatformStore (see ContactBook).
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class PhoneServiceClient
    {
        public void AddPhone(AbstractUserContext userContext, Phone item, string ownerId)
        {
            ContactBook<Phone>.Add("phones", item, ownerId);
        }

        /// <summary>Adds the phone being edited, of the kind given when it was given.</summary>
        public Phone AddPhoneFromEditorContext(AbstractUserContext userContext, string editingContextId, string ownerId, PhoneType phoneType, bool phoneTypeGiven)
        {
            Phone phone = ContactBook<Phone>.AddFromEditorContext("phones", userContext, editingContextId, ownerId);
            if (phone != null && phoneTypeGiven)
            {
                phone.PhoneType = phoneType;
                TorveNor.StandIn.PlatformStore.Save("phones");
            }
            return phone;
        }

        /// <summary>The owner's entries; the stand-in keeps no per-entry permissions, so read-only or not they are all given.</summary>
        public Phone[] GetPermittedPhonesForOwner(AbstractUserContext userContext, string ownerId, bool readOnly)
        {
            return ContactBook<Phone>.ForOwner("phones", ownerId);
        }
    }
}
