// Stand-in for the platform framework's hook called before an object is written: not the maker's code.
namespace TorveNor.Design.ConfigurationStorage
{
    public interface IBeforeWrite
    {
        void BeforeWrite();
    }
}
