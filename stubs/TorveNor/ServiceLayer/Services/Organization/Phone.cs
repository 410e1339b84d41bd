// Stand-in for the platform framework's Phone: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class Phone
    {
        public PhoneType PhoneType { get; set; }
    }
}
