// Stand-in for the platform framework's hook called after an object is read: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public interface IReadComplete
    {
        void ReadComplete();
    }
}
