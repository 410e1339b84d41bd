// Stand-in for the platform framework's ServiceInformation: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceInformation
{
    public partial class ServiceInformation
    {
    }
}
