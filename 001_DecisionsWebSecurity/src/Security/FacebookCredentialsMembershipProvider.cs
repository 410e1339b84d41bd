/*
 * Membership provider that signs users in by their Facebook identity. ValidateUser turns a
 * Facebook ID, or the user fetched with an access token, into a Facebook user context and checks
 * it with the base class's VerifyUserContext. The other members drive the OAuth2 round trip
 * through FacebookServiceClient: building the authorization URL, parsing the callback and
 * exchanging the code for a token. Both the authorization and token calls default their redirect
 * URL to the handler path found in web.config, so the two calls send the same value.
 */
using TorveNor.ServiceLayer.Services.Facebook;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.Web;
using System.Web.Security;
using TorveNor.ServiceLayer.Services.OAuth2;
using TorveNor.ServiceLayer.Services.Facebook.GraphApi;
using System.Web.Compilation;
using System.Web.Configuration;

namespace Decisions.Web.Security.Security
{
    public class FacebookCredentialsMembershipProvider : AbstractUserContextMembershipProvider
    {
        /// <summary>
        /// ValidateUser(string) stores the Facebook user in HttpContext.Items under this key, and
        /// FacebookCredentialsHandler also uses it as a session key.
        /// </summary>
        public const string ContextItemsFacebookUserKey = "FacebookUser";

        /// <summary>
        /// Cached once a matching handler is found; while it is null, every access scans the
        /// configuration again.
        /// </summary>
        private static string _facebookAuthorizationHandlerPath;

        /// <summary>
        /// Returns the virtual path of the current facebook authorization handler.
        /// </summary>
        public static string FacebookAuthorizationHandlerPath
        {
            get
            {
                // Check to see if _facebookAuthorizationHandlerPath has already been set.
                if (_facebookAuthorizationHandlerPath == null)
                {
                    
                    HttpHandlersSection httpHandlerSection = WebConfigurationManager.GetSection("system.web/httpHandlers") as HttpHandlersSection;
                    
                    if(httpHandlerSection==null)
                        httpHandlerSection = WebConfigurationManager.GetSection("system.webServer/handlers") as HttpHandlersSection;

                    if (httpHandlerSection != null)
                    foreach (HttpHandlerAction handlerInfo in httpHandlerSection.Handlers)
                    {
                        // Looked up case-insensitively without throwing, so a handler type that
                        // cannot be resolved yields null and is skipped.
                        var type = BuildManager.GetType(handlerInfo.Type, false, true);
                        if (type != null)
                        {
                            if (type.IsAssignableFrom(typeof(FacebookCredentialsHandler)))
                            {
                                // A registered handler path of fb.axd becomes ~/fb.axd, which
                                // callers resolve with VirtualPathUtility.ToAbsolute.
                                _facebookAuthorizationHandlerPath = string.Format("~/" + handlerInfo.Path);
                                break;
                            }
                        }
                    }
                }

                return _facebookAuthorizationHandlerPath;
            }
        }

        public override bool ValidateUser(string username, string password)
        {
            var userContext = new FacebookCredentialsUserContext() { FacebookID = username };

            return VerifyUserContext(userContext);
        }

        public bool ValidateUser(string accessToken)
        {
            var client = new FacebookServiceClient();

            User user = client.GetUser(accessToken);
            var userContext = new FacebookCredentialsUserContext() { FacebookID = user.id };
            bool isVerified = VerifyUserContext(userContext);
            // The user is stored whatever the verification result, so the handler can still read
            // it when validation fails and pass it on in session.
            HttpContext.Current.Items[ContextItemsFacebookUserKey] = user;

            return isVerified;
        }

        public void Authorize(FacebookPermission permissions, string state = null)
        {
            HttpContext.Current.Response.Redirect(GetAuthorizationUrl(permissions, state), true);
        }

        public string GetAuthorizationUrl(FacebookPermission permissions, string state = null, string redirectUrl = null)
        {
            // Combines the request's scheme, host and port with the handler's absolute path: a
            // request to host:8443 under /app with handler fb.axd gives that authority plus
            // /app/fb.axd.
            if (redirectUrl == null)
                redirectUrl = new Uri(
                    new Uri(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority)),
                    VirtualPathUtility.ToAbsolute(FacebookAuthorizationHandlerPath)).ToString();

            var client = new FacebookServiceClient();
            return client.GetAuthorizationUri(redirectUrl, permissions, state).OriginalString;
        }

        public OAuth2AuthorizationResponse ProcessAuthorizationResponse(Uri responseUri)
        {
            var client = new FacebookServiceClient();
            return client.ProcessAuthorizationResponse(responseUri);
        }

        public OAuth2TokenResponse GetAccessToken(string authorizaitonCode, string state, string redirectUrl = null)
        {
            // Built the same way as in GetAuthorizationUrl, because an OAuth2 token exchange
            // requires the same redirect URL that was used to request authorization.
            if (redirectUrl == null)
                redirectUrl = new Uri(
                    new Uri(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority)),
                    VirtualPathUtility.ToAbsolute(FacebookAuthorizationHandlerPath)).ToString();

            var client = new FacebookServiceClient();
            return client.GetAccessToken(redirectUrl, authorizaitonCode, state);
        }
    }
}
