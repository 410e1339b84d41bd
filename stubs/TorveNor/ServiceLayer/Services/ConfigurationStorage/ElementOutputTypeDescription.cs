// Stand-in for the platform's outcome path description of an element: not the maker's code.
using TorveNor.Design.Flow.Mapping;
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementOutputTypeDescription
    {
        public string PathName { get; set; }
        public DataDescription[] TypeDescriptions { get; set; }
    }
}
