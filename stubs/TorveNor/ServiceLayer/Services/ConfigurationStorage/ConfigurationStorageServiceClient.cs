// Stand-in for the platform's configuration-storage service client: not the maker's code. Answers
// from the table "elementregistrations" of TorveNor.StandIn.PlatformStore.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ConfigurationStorageServiceClient
    {
        private static List<ElementRegistration> Registrations(AbstractUserContext userContext)
        {
            Authentication.AccountIDFor(userContext);
            return PlatformStore.Table<ElementRegistration>("elementregistrations");
        }

        public ElementRegistration FindConfigurationInFolderByNameAndClassName(AbstractUserContext userContext, string folderId, string name, string className)
        {
            lock (PlatformStore.Sync)
                return Registrations(userContext).FirstOrDefault(r => r.EntityFolderID == folderId && r.Name == name && r.ClassName == className);
        }

        /// <summary>Adds a registration, or replaces the one with the same ComponentRegistrationId.</summary>
        public void Save(AbstractUserContext userContext, ElementRegistration registration)
        {
            lock (PlatformStore.Sync)
            {
                List<ElementRegistration> registrations = Registrations(userContext);
                if (registration.ComponentRegistrationId == null)
                    registration.ComponentRegistrationId = Guid.NewGuid().ToString();
                registrations.RemoveAll(r => r.ComponentRegistrationId == registration.ComponentRegistrationId);
                registrations.Add(registration);
                PlatformStore.Save("elementregistrations");
            }
        }

        public void Delete(AbstractUserContext userContext, string componentRegistrationId)
        {
            lock (PlatformStore.Sync)
            {
                Registrations(userContext).RemoveAll(r => r.ComponentRegistrationId == componentRegistrationId);
                PlatformStore.Save("elementregistrations");
            }
        }
    }
}
