// Stand-in for the platform's EmailAddress service client: not the maker's code. Answers from the
// "emailaddresses" table of TorveNor.StandIn.PlatformStore (see ContactBook).
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Design.Properties;
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class EmailAddressServiceClient
    {
        public void AddEmailAddress(AbstractUserContext userContext, EmailAddress item, string ownerId)
        {
            ContactBook<EmailAddress>.Add("emailaddresses", item, ownerId);
        }

        public EmailAddress AddEmailAddressFromEditorContext(AbstractUserContext userContext, string editingContextId, string ownerId)
        {
            return ContactBook<EmailAddress>.AddFromEditorContext("emailaddresses", userContext, editingContextId, ownerId);
        }

        /// <summary>The owner's entries; the stand-in keeps no per-entry permissions, so read-only or not they are all given.</summary>
        public EmailAddress[] GetPermittedEmailAddressesForOwner(AbstractUserContext userContext, string ownerId, bool readOnly)
        {
            return ContactBook<EmailAddress>.ForOwner("emailaddresses", ownerId);
        }
    }
}
