// Stand-in for the platform framework's ReadStream: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public partial class ReadStream
    {
    }
}
