// Stand-in for the platform framework's service-client factory: not the maker's code. The
// stand-in clients answer from TorveNor.StandIn.PlatformStore, so the factory only records how it
// was set up.
using TorveNor.ServiceLayer.Services.ServiceManagement;

namespace TorveNor
{
    public enum FactoryMode
    {
        ServiceFetcher,
        ByInstance
    }

    public static partial class ServiceClientFactory
    {
        public static FactoryMode Mode { get; set; }
        public static string InstanceName { get; set; }
        public static bool Initialized { get; private set; }
        public static string BaseUrl { get; private set; }
        public static BindingType Binding { get; private set; }

        public static void Setup(string serviceFetcherUrl, BindingType bindingType)
        {
            BaseUrl = serviceFetcherUrl;
            Binding = bindingType;
        }

        public static void GetInstance()
        {
            Initialized = BaseUrl != null;
        }

        public static void Shutdown()
        {
            Initialized = false;
        }

        public static void Reset()
        {
            Initialized = false;
            BaseUrl = null;
        }
    }
}
