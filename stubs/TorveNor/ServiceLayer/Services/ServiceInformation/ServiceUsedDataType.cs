// Stand-in for the platform's data type a web service uses, with its properties: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceInformation
{
    public partial class ServiceUsedDataType
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public TorveNor.Design.Flow.Mapping.DataDescription[] Properties { get; set; } = new TorveNor.Design.Flow.Mapping.DataDescription[0];
    }
}
