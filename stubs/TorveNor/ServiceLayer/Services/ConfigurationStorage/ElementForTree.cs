// Stand-in for the platform's folder or element node of the element picker: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementForTree
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsElement { get; set; }
        public ElementForTree[] Children { get; set; } = new ElementForTree[0];
    }
}
