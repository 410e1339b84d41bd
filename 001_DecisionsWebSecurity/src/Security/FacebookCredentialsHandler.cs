/*
 * Completes a Facebook OAuth2 sign-in. It parses the callback query, exchanges the authorization
 * code for an access token and asks the Facebook membership provider to validate that token. A
 * verified user gets a forms-authentication cookie and is sent to the application root. An
 * unverified user whose state holds a local URL is redirected there, with the Facebook user
 * carried over in session. Anything else goes to the login page. The provider leaves the fetched
 * Facebook user in HttpContext.Items, which is how this handler reads it back.
 */
using TorveNor.ServiceLayer.Services.Facebook;
using TorveNor.ServiceLayer.Services.Facebook.GraphApi;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace Decisions.Web.Security.Security
{
    /// <summary>
    /// Handles the authorization callback from facebook.
    /// </summary>
    public class FacebookCredentialsHandler : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Looked up from the configured membership providers and then cached for the process. If
        /// no such provider is registered, it stays null and the lookup is repeated on each access.
        /// </summary>
        private static FacebookCredentialsMembershipProvider fbProvider = null;
        public static FacebookCredentialsMembershipProvider FacebookCredentialsMembershipProvider
        {
            get
            {
                if (fbProvider == null)
                    fbProvider = Membership.Providers.OfType<FacebookCredentialsMembershipProvider>().FirstOrDefault();
                return fbProvider;
            }
        }
        public bool IsReusable
        {
            // Returning false makes ASP.NET use a fresh handler instance for each request instead
            // of reusing this one.
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (string.IsNullOrWhiteSpace(context.Request.Url.Query))
            {
                // This should never happen.
                context.Response.Clear();
                context.Response.StatusCode = 403;
                context.Response.End();
                return;
            }

            var authorizationResponse = FacebookCredentialsMembershipProvider.ProcessAuthorizationResponse(context.Request.Url);
            if (authorizationResponse.IsError)
            {
                context.Response.Clear();
                context.Response.StatusCode = 500;
                context.Response.Write(string.Format("{0}<br />{1}", HttpUtility.HtmlEncode(authorizationResponse.Error), HttpUtility.HtmlEncode(authorizationResponse.ErrorDescription)));
                context.Response.End();
                return;
            }

            var token = FacebookCredentialsMembershipProvider.GetAccessToken(authorizationResponse.Code, null);
            var isValidated = FacebookCredentialsMembershipProvider.ValidateUser(token.Token);
            if (isValidated)
            {
                // ValidateUser(string) sets this item during the call above. The forms user name
                // embeds the Facebook ID, so an ID of 42 gives FBC$42.
                var user = HttpContext.Current.Items[FacebookCredentialsMembershipProvider.ContextItemsFacebookUserKey] as User;
                if (user != null)
                {
                    var userName = string.Format("FBC${0}", user.id);
                    FormsAuthentication.SetAuthCookie(userName, false);
                    context.Response.Redirect(context.Request.ApplicationPath);
                    return;
                }
                FormsAuthentication.RedirectToLoginPage();
                return;
            }

            // The state value comes back through Facebook, so it is followed only when IsLocalUrl
            // accepts it. HttpContext.Items does not survive a redirect, which is why the user is
            // copied into session first.
            if (!string.IsNullOrWhiteSpace(authorizationResponse.State) && IsLocalUrl(context, authorizationResponse.State))
            {
                if (context.Items[FacebookCredentialsMembershipProvider.ContextItemsFacebookUserKey] != null)
                    context.Session.Add(FacebookCredentialsMembershipProvider.ContextItemsFacebookUserKey, context.Items[FacebookCredentialsMembershipProvider.ContextItemsFacebookUserKey]);
                context.Response.Redirect(authorizationResponse.State);
                return;
            }

            // Default fallthrough: Back to login screen
            FormsAuthentication.RedirectToLoginPage();
        }

        private static bool IsLocalUrl(HttpContext context, string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                return false;
            // A relative URL is refused if it starts with //, /\ or \, because browsers can read
            // those as links to another host. An absolute URL must use http or https and have the
            // same host as the current request.
            if (!uri.IsAbsoluteUri)
                return !url.StartsWith("//") && !url.StartsWith("/\\") && !url.StartsWith("\\");
            return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, context.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
