// Stand-in for the platform's service-installer client: not the maker's code. Keeps the files in
// the table "installedfiles" of TorveNor.StandIn.PlatformStore.
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public partial class ServiceInstallerClient
    {
        /// <summary>Installs the file under its install type, replacing one of the same name.</summary>
        public void InstallService(AbstractUserContext userContext, string serviceName, string folderId, InstallType installType, FileData file)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                var files = PlatformStore.Table<InstalledFile>("installedfiles");
                files.RemoveAll(f => f.InstallType == installType && f.FileName == file.FileName);
                files.Add(new InstalledFile { InstallType = installType, FileName = file.FileName, Contents = file.Contents });
                PlatformStore.Save("installedfiles");
            }
        }
    }
}
