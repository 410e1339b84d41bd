// Stand-in for the platform framework's file kinds a picker offers: not the maker's code.
namespace TorveNor.Design.Properties
{
    public enum FileType
    {
        Any,
        Image
    }
}
