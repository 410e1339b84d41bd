// Stand-in for the platform framework's DataDescriptionType: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public enum DataDescriptionType
    {
        Db,
        Property
    }
}
