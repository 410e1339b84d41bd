/*
 * WCF service contract whose single operation returns the server configuration.
 */
using System.ServiceModel;

namespace Decisions.Web.Security.ServerConfiguration {
	[ServiceContract]
	internal interface IServerConfigurationService {
		[OperationContract]
		ServerConfiguration GetConfiguration ();
	}
}
