/*
 * Names three login modes: password credentials, Facebook credentials and an existing session ID.
 * No explicit values are given, so PasswordCredentials is zero, FacebookCredentials one and
 * SessionID two.
 */
using System.Configuration.Provider;
using System.Web.Security;
using TorveNor.ServiceLayer;
using TorveNor;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Utilities;
using System.Security.Principal;
using System.Web.Profile;
using System.Web.Hosting;
using Decisions.Web.Security.ServerConfiguration;
using TorveNor.ServiceLayer.Services.Security;
using TorveNor.ServiceLayer.Services.Caching;

namespace Decisions.Web.Security.Security {
	public enum LoginMode {
		PasswordCredentials,
		FacebookCredentials,
		SessionID
	}
}
