// Stand-in for the platform framework's IReadComplete: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public partial interface IReadComplete
    {
    }
}
