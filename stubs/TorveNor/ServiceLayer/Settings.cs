// Stand-in for the platform framework's instance settings: not the maker's code. A host sets
// the parameters of the instance it runs before it registers services.
namespace TorveNor.ServiceLayer
{
    public static partial class Settings
    {
        public static InstanceParameters InstanceSettings { get; set; }
    }
}
