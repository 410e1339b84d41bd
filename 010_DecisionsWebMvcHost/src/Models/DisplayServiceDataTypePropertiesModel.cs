/*
 * Loads, once at construction, the data types used by the given type name. The lookup goes through
 * the service-information client under the current user's context.
 */
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Services.ServiceProvider;
using Decisions.Web.Mvc.Host.Controllers;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.FileStorage;
using TorveNor.ServiceLayer;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Services.ServiceInformation;

namespace Decisions.Web.Mvc.Host.Models
{
    public class DisplayServiceDataTypePropertiesModel
    {
        public DisplayServiceDataTypePropertiesModel(string typeName)
        {
            ServiceInformationServiceClient serviceInformationService = new ServiceInformationServiceClient();
            // The array is stored exactly as the client returns it, so a view reading it must cope
            // with whatever comes back, null included.
            this.UsedDataTypes = serviceInformationService.GetServiceUsedDataTypes(UserContextHolder.GetCurrentUserContext(), typeName);
        }
        public ServiceUsedDataType[] UsedDataTypes { get; set; }
    }
}
