// Stand-in for the platform framework's WriteStream: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public partial class WriteStream
    {
    }
}
