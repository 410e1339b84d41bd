// Stand-in for the platform framework's kinds of phone numbers: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public enum PhoneType
    {
        Work,
        Home,
        Mobile,
        Fax,
        Other
    }
}
