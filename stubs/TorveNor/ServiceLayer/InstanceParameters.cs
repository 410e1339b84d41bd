// Stand-in for the platform framework's instance parameters: not the maker's code. It holds what
// a host says about the instance it runs.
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
            InstanceName = instanceName;
            InstallDirectory = installDirectory;
            VirtualDirectory = virtualDirectory;
            DeploymentType = deploymentType;
            ProjectDirectory = projectDirectory;
            RemoteServices = remoteServices;
            StorageInstance = storageInstance;
            NetworkPort = networkPort;
        }

        public string InstanceName { get; private set; }
        public string InstallDirectory { get; private set; }
        public string VirtualDirectory { get; private set; }
        public InstanceType DeploymentType { get; private set; }
        public string ProjectDirectory { get; private set; }
        public string RemoteServices { get; private set; }
        public string StorageInstance { get; private set; }
        public int NetworkPort { get; private set; }
    }
}
