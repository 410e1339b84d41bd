// Stand-in for the platform framework's base of element registration filters: not the maker's code.

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public abstract partial class BaseElementRegistrationFilter
    {
    }
}
