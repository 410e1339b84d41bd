// Stand-in for the platform's input description of an element: not the maker's code.
using TorveNor.Design.Flow.Mapping;
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementInputTypeDescription
    {
        public DataDescription[] TypeDescription { get; set; }
    }
}
