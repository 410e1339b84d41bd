// Stand-in for the platform framework's element registration filter by element type: not the maker's code.

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementTypeFilter : BaseElementRegistrationFilter
    {
        public ElementType[] Attributes { get; set; }
    }
}
