// Stand-in for the platform framework's Facebook Graph user: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Facebook.GraphApi
{
    public partial class User
    {
        public string id { get; set; }
    }
}
