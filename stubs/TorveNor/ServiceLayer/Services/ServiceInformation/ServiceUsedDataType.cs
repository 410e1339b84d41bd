// Stand-in for the platform framework's ServiceUsedDataType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceInformation
{
    public partial class ServiceUsedDataType
    {
    }
}
