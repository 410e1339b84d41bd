// Stand-in for the platform framework's instance parameters: not the maker's code. It holds what
// a host says about the instance it runs; the parts read only the virtual directory.
namespace TorveNor.ServiceLayer
{
    public enum InstanceType
    {
        Testing
    }

    public partial class InstanceParameters
    {
        public InstanceParameters(string instanceName, string installDirectory, string virtualDirectory, InstanceType deploymentType,
            string projectDirectory, string remoteServices, string storageInstance, int networkPort)
        {
            VirtualDirectory = virtualDirectory;
        }

        public string VirtualDirectory { get; private set; }
    }
}
