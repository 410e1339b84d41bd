// Stand-in for the platform's description of a web service (a row of the stand-in store's "services" table): not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceInformation
{
    public partial class ServiceInformation
    {
        public string Name { get; set; }
        public string WsdlUrl { get; set; }
        public ServiceUsedDataType[] UsedDataTypes { get; set; } = new ServiceUsedDataType[0];
    }
}
