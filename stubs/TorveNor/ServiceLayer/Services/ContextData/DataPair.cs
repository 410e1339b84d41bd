// Stand-in for the platform framework's named value of runtime and form data: not the maker's code.

namespace TorveNor.ServiceLayer.Services.ContextData
{
    public partial class DataPair
    {
        public string Name { get; set; }
        public object OutputValue { get; set; }
    }
}
