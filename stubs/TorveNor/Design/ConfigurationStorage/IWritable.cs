// Stand-in for the platform framework's IWritable: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public partial interface IWritable
    {
    }
}
