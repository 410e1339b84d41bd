/*
 * Carries server settings as a WCF data contract: endpoint ports, sign-in and registration
 * options, UI title and links, client storage quota and the default administrator address.
 * DataContractSerializer binds types by this namespace and members by property name, so changing
 * the namespace or renaming a property stops that data from binding.
 */
using System.Runtime.Serialization;


namespace Decisions.Web.Security.ServerConfiguration
{
	[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/TorveNor.ServiceLayer.Services.ServerManagement")]
	public class ServerConfiguration
	{
		[DataMember]
		public bool IsMultiInstances { get; set; }

		[DataMember]
		public bool CanRegisterUser { get; set; }

		[DataMember]
		public int HttpEndpointPort { get; set; }

		[DataMember]
		public int HttpsEndpointPort { get; set; }

		[DataMember]
		public bool ShowRememberMe { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public bool AutoSignIn { get; set; }

		[DataMember]
		public bool UseClientFastCall { get; set; }

		[DataMember]
		public bool UseGPUAcceleration { get; set; }

		[DataMember]
		public string ContactUsURL { get; set; }

		[DataMember]
		public string HelpURL { get; set; }

		[DataMember]
		public string NewsFeed { get; set; }

		[DataMember]
		public bool ShowUnhandledExceptionDialog { get; set; }

		[DataMember]
		public string ServerName { get; set; }

		[DataMember]
		public double ClientStorageQuota { get; set; }

		[DataMember]
		public string DefaultAdministratorEmailAddress { get; set; }

		[DataMember]
		public bool IsUsingDefaultCredentials { get; set; }

		[DataMember]
		public string VirtualDirectory { get; set; }



	}
}
