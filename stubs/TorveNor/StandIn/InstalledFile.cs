// Stand-in for the platform server's installed files: not the maker's code. Table
// "installedfiles": what the service installer received, under its install type.
using TorveNor.ServiceLayer.Services.ServiceManagement;

namespace TorveNor.StandIn
{
    public class InstalledFile
    {
        public InstallType InstallType { get; set; }
        public string FileName { get; set; }
        public byte[] Contents { get; set; }
    }
}
