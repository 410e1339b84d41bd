/*
 * Looks up a named service's information through the service-information client, under the current
 * user's context, and exposes the WSDL URL from that result.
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
    public class DescribeServiceModel
    {
        /// <summary>
        /// The remote lookup runs inside the constructor, so creating the model makes a service
        /// call. Endpoint is not set here.
        /// </summary>
        public DescribeServiceModel(string serviceName)
        {
            ServiceInformationServiceClient serviceInformationService = new ServiceInformationServiceClient();
            this.Info = serviceInformationService.GetServiceInformation(UserContextHolder.GetCurrentUserContext(),serviceName);
            this.Name = serviceName;
        }
        public string Name { get; set; }
        /// <summary>
        /// Reads through Info, so it throws if Info is null.
        /// </summary>
        public string WsdlUrl
        {
            get
            {
                return this.Info.WsdlUrl;
            }
        }
        public ServiceInformation Info { get; set; }
        public string Endpoint { get; set; }
    }
}
