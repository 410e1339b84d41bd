// Stand-in for the platform's Facebook service client, and so for Facebook itself: not the
// maker's code. No sign-in service is reached. Table "facebook" of TorveNor.StandIn.PlatformStore
// holds the Facebook users {FacebookID, Code, AccessToken}: an authorization code is exchanged for
// that user's token, and a token gives that user. The authorization "dialog" approves at once:
// its URI is the redirect address with the code of the first user in the table.
using System;
using System.Linq;
using System.Web;
using TorveNor.ServiceLayer.Services.Facebook.GraphApi;
using TorveNor.ServiceLayer.Services.OAuth2;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Facebook
{
    [Flags]
    public enum FacebookPermission
    {
        None = 0,
        Email = 1,
        UserAboutMe = 2,
        PublishStream = 4
    }

    public class FacebookUser
    {
        public string FacebookID { get; set; }
        public string Code { get; set; }
        public string AccessToken { get; set; }
    }

    public partial class FacebookServiceClient
    {
        public Uri GetAuthorizationUri(string redirectUrl, FacebookPermission permissions, string state)
        {
            FacebookUser user;
            lock (PlatformStore.Sync)
                user = PlatformStore.Table<FacebookUser>("facebook").FirstOrDefault();
            string query = user == null
                ? "error=access_denied&error_description=" + HttpUtility.UrlEncode("No Facebook user")
                : "code=" + HttpUtility.UrlEncode(user.Code);
            if (state != null)
                query += "&state=" + HttpUtility.UrlEncode(state);
            return new Uri(redirectUrl + (redirectUrl.Contains("?") ? "&" : "?") + query);
        }

        public OAuth2AuthorizationResponse ProcessAuthorizationResponse(Uri responseUri)
        {
            var query = HttpUtility.ParseQueryString(responseUri.Query);
            return new OAuth2AuthorizationResponse
            {
                IsError = query["error"] != null,
                Error = query["error"],
                ErrorDescription = query["error_description"],
                Code = query["code"],
                State = query["state"]
            };
        }

        public OAuth2TokenResponse GetAccessToken(string redirectUrl, string code, string state)
        {
            FacebookUser user;
            lock (PlatformStore.Sync)
                user = PlatformStore.Table<FacebookUser>("facebook").FirstOrDefault(u => u.Code == code);
            if (user == null)
                throw new UnauthorizedAccessException("Invalid authorization code");
            return new OAuth2TokenResponse { Token = user.AccessToken };
        }

        public User GetUser(string accessToken)
        {
            FacebookUser user;
            lock (PlatformStore.Sync)
                user = PlatformStore.Table<FacebookUser>("facebook").FirstOrDefault(u => u.AccessToken == accessToken);
            if (user == null)
                throw new UnauthorizedAccessException("Invalid access token");
            return new User { id = user.FacebookID };
        }
    }
}
