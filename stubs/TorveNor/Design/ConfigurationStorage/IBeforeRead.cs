// Stand-in for the platform framework's hook called before an object is read: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public interface IBeforeRead
    {
        void BeforeRead();
    }
}
