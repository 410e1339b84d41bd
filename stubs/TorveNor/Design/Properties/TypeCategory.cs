// Stand-in for the platform framework's type categories the type picker offers: not the maker's code.
namespace TorveNor.Design.Properties
{
    public enum TypeCategory
    {
        Data,
        Entity
    }
}
