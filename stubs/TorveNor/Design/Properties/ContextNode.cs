// Stand-in for the platform's node of a property grid (a category, a property, a list, the root): not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextNode
    {
        public string Name { get; set; }
    }
}
