// Stand-in for the platform's service information client: not the maker's code. Answers from the
// "services" table of TorveNor.StandIn.PlatformStore (ServiceInformation rows).
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.ServiceInformation
{
    public partial class ServiceInformationServiceClient
    {
        public ServiceInformation GetServiceInformation(AbstractUserContext userContext, string serviceName)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<ServiceInformation>("services").FirstOrDefault(s => s.Name == serviceName);
        }

        /// <summary>The data types that the services use which have that name.</summary>
        public ServiceUsedDataType[] GetServiceUsedDataTypes(AbstractUserContext userContext, string typeName)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<ServiceInformation>("services").SelectMany(s => s.UsedDataTypes)
                    .Where(t => t.FullName == typeName || t.Name == typeName).ToArray();
        }
    }
}
