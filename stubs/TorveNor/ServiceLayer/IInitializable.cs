// Stand-in for the platform's module start-up hook: not the maker's code. The platform calls
// Initialize on a module's initializable classes when it loads the module.
namespace TorveNor.ServiceLayer
{
    public interface IInitializable
    {
        void Initialize();
    }
}
