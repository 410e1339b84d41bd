// Stand-in for the platform framework's OAuth2 responses: not the maker's code.
namespace TorveNor.ServiceLayer.Services.OAuth2
{
    public partial class OAuth2AuthorizationResponse
    {
        public bool IsError { get; set; }
        public string Error { get; set; }
        public string ErrorDescription { get; set; }
        public string Code { get; set; }
        public string State { get; set; }
    }

    public partial class OAuth2TokenResponse
    {
        public string Token { get; set; }
    }
}
