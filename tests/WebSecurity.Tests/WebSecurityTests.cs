/*
 * Checks the web security providers against the fixture's store: password sign-in and password
 * change, Facebook sign-in by code, roles from the stored groups, and how the server configuration
 * client reads its answer. Request builds an HttpContext for a URL and makes it current, which the
 * providers read: ChangePassword runs under the principal set on it, and the Facebook provider
 * puts its user into its Items. The configuration test runs in a separate AppDomain through a
 * static callback.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using Decisions.Web.Security;
using Decisions.Web.Security.Security;
using Decisions.Web.Security.ServerConfiguration;
using TorveNor.ServiceLayer.Utilities;
using Xunit;

namespace WebSecurity.Tests
{
    public class WebSecurityTests : StoreFixture
    {
        /// <summary>
        /// The response writes into a throwaway StringWriter; making the context current is why
        /// StoreFixture.Dispose resets it.
        /// </summary>
        private static HttpContext Request(string url, string query)
        {
            var context = new HttpContext(new HttpRequest("", url, query), new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            return context;
        }

        [Fact]
        public void PasswordSignInChecksTheStoredPasswordAndChangesIt()
        {
            var provider = new PasswordCredentialsMembershipProvider();
            // Providers are initialized with a name and an empty configuration before any call.
            provider.Initialize("Password", new NameValueCollection());
            Assert.True(provider.ValidateUser("ann@example.com", "secret"));
            Assert.False(provider.ValidateUser("ann@example.com", "wrong"));
            // An unknown user name gives false rather than an exception.
            Assert.False(provider.ValidateUser("bob@example.com", "secret"));

            MembershipUser user = provider.GetUser("ann@example.com", false);
            Assert.Equal("a1", user.ProviderUserKey);
            Assert.Equal(new DateTime(2020, 1, 2), user.CreationDate);

            // ChangePassword works under the current principal, so ann is signed in with her old
            // password first.
            Request("http://127.0.0.1/decisions/", "").User = new DecisionsPrincipal(new DecisionsIdentity(null, "ann@example.com",
                new PasswordCredentialsUserContext { UserID = "ann@example.com", Password = "secret" }));
            // A wrong old password returns false and leaves the stored password unchanged; the
            // right one replaces it, after which only the new password validates.
            Assert.False(provider.ChangePassword("ann@example.com", "wrong", "new"));
            Assert.True(provider.ChangePassword("ann@example.com", "secret", "new"));
            Assert.True(provider.ValidateUser("ann@example.com", "new"));
            Assert.False(provider.ValidateUser("ann@example.com", "secret"));
        }

        [Fact]
        public void FacebookSignInExchangesTheCodeForTheStoredUser()
        {
            var provider = new FacebookCredentialsMembershipProvider();
            provider.Initialize("Facebook", new NameValueCollection());
            Request("http://127.0.0.1/decisions/fb.axd", "code=code1");

            // An error redirect is read from the query: IsError is set and error_description is
            // returned as given.
            var error = provider.ProcessAuthorizationResponse(new Uri("http://127.0.0.1/decisions/fb.axd?error=denied&error_description=no"));
            Assert.True(error.IsError);
            Assert.Equal("no", error.ErrorDescription);

            // State is URL-decoded from the query: %2Fx comes back as /x.
            var response = provider.ProcessAuthorizationResponse(new Uri("http://127.0.0.1/decisions/fb.axd?code=code1&state=%2Fx"));
            Assert.False(response.IsError);
            Assert.Equal("/x", response.State);
            string token = provider.GetAccessToken(response.Code, null, "http://127.0.0.1/decisions/fb.axd").Token;
            // ValidateUser stores the Graph user in HttpContext.Current.Items under the provider's
            // key, which is why a request is made current before this test runs.
            Assert.True(provider.ValidateUser(token));
            Assert.Equal("fb1", ((TorveNor.ServiceLayer.Services.Facebook.GraphApi.User)HttpContext.Current.Items[FacebookCredentialsMembershipProvider.ContextItemsFacebookUserKey]).id);
            Assert.False(provider.ValidateUser("fb2", null));
        }

        /// <summary>
        /// Roles are group names in stored order; membership is case-sensitive, and an unknown role
        /// makes GetUsersInRole throw while RoleExists just returns false.
        /// </summary>
        [Fact]
        public void RolesAreTheStoredGroups()
        {
            var roles = new GroupRoleProvider { UserContext = new PasswordCredentialsUserContext { UserID = "ann@example.com", Password = "secret" } };
            Assert.Equal(new[] { "Designers", "Empty" }, roles.GetAllRoles());
            Assert.Equal(new[] { "Designers" }, roles.GetRolesForUser("ann@example.com"));
            Assert.True(roles.IsUserInRole("ann@example.com", "Designers"));
            Assert.False(roles.IsUserInRole("ann@example.com", "designers"));
            Assert.Equal(new[] { "ann@example.com" }, roles.GetUsersInRole("Designers"));
            Assert.Empty(roles.GetUsersInRole("Empty"));
            Assert.Throws<ArgumentException>(() => roles.GetUsersInRole("Nobody"));
            Assert.False(roles.RoleExists("Nobody"));
        }

        /// <summary>
        /// Runs in an AppDomain of its own: once System.Web is loaded, Mono reads app settings
        /// from the web configuration, as it does in the web hosts.
        /// </summary>
        [Fact]
        public void ServerConfigurationComesFromTheServerOrSaysItIsDown()
        {
            // The new domain copies the current setup; DoCallBack needs a static method, and
            // Unload runs in finally even if an assert fails.
            var domain = AppDomain.CreateDomain("server-configuration", null, AppDomain.CurrentDomain.SetupInformation);
            try { domain.DoCallBack(ReadServerConfiguration); }
            finally { AppDomain.Unload(domain); }
        }

        private static void ReadServerConfiguration()
        {
            // With nothing listening, a forced read throws a plain Exception with exactly this
            // message.
            var down = Assert.Throws<Exception>(() => ServerConfigurationClient.GetServerConfiguration(true));
            Assert.Equal("local decisions server is down", down.Message);

            using (var host = new ServiceHost(new PlatformServer.ServerConfigurationService()))
            {
                // The stand-up service on port 18790 answers with HttpEndpointPort 18791 and
                // virtual directory decisions.
                host.AddServiceEndpoint(typeof(PlatformServer.IServerConfigurationService), new BasicHttpBinding(), "http://127.0.0.1:18790/decisions/ServiceConfiguration");
                host.Open();
                ServerConfiguration configuration = ServerConfigurationClient.GetServerConfiguration(true);
                Assert.Equal(18791, configuration.HttpEndpointPort);
                Assert.Equal("decisions", configuration.VirtualDirectory);
                // The call without an argument returns the very instance the forced call fetched,
                // so the result is kept and reused.
                Assert.Same(configuration, ServerConfigurationClient.GetServerConfiguration());
            }
        }
    }
}
