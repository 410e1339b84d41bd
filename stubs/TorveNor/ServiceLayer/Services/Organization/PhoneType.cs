// Stand-in for the platform framework's PhoneType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Organization
{
    public enum PhoneType
    {

    }
}
