// Stand-in for the platform framework's registration of a designer element: not the maker's code.

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementRegistration
    {
    }
}
