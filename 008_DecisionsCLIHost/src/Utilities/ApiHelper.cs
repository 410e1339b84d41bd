/*
 * Holds one client object per service for the whole process, created by the static field
 * initializers the first time any member of ApiHelper is used, and hands the same objects to every
 * caller through read-only properties.
 */
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Decisions.CLI.Host.Utilities
{
    /// <summary>
    /// ApiHelper for managing client references
    /// </summary>
    internal static class ApiHelper
    {
        /// <summary>
        /// If any of these constructors throws, type initialization fails and every later access to
        /// ApiHelper throws TypeInitializationException, not only the property for that client.
        /// </summary>
        private static CommonActionServiceClient commonActionService = new CommonActionServiceClient();
        /// <summary>
        /// Global does not use this instance; it builds a new FolderServiceClient on each action
        /// refresh.
        /// </summary>
        private static FolderServiceClient folderService = new FolderServiceClient();
        private static AccountServiceClient accountService = new AccountServiceClient();
        private static ServiceInstallerClient installerService = new ServiceInstallerClient();
        private static ConfigurationStorageServiceClient configurationStorageService = new ConfigurationStorageServiceClient();
        private static PortalSettingsServiceClient portalSettingsService = new PortalSettingsServiceClient();

        public static CommonActionServiceClient CommonActionService
        {
            get
            {
                return commonActionService;
            }
        }

        public static PortalSettingsServiceClient PortalSettingsService
        {
            get
            {
                return portalSettingsService;
            }
        }

        public static FolderServiceClient FolderService
        {
            get
            {
                return folderService;
            }
        }

        public static AccountServiceClient AccountService
        {
            get
            {
                return accountService;
            }
        }

        public static ServiceInstallerClient InstallerService
        {
            get
            {
                return installerService;
            }
        }

        public static ConfigurationStorageServiceClient ConfigurationStorageService
        {
            get
            {
                return configurationStorageService;
            }
        }
        
    }
    
}
