using Decisions.Web.Mvc.Host.Areas.HtmlPage;
using System.ServiceModel;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Report;
using Welnotec.Components.Page.ReportViewer;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    /// One client of each service is created lazily and shared by all requests in the process
    /// until it faults.
    /// </summary>
    public static class ServiceHolder
    {
        private static FolderServiceClient _folderService;
        public static FolderServiceClient FolderServiceClient
        {
            get
            {
                // The null check is not locked, so two requests arriving together may each create
                // a client, and only the last one assigned is kept.
                if (_folderService != null && _folderService.State == CommunicationState.Faulted)
                {
                    _folderService.Abort();
                    _folderService = null;
                }
                if (_folderService == null)
                    _folderService = new FolderServiceClient();
                return _folderService;
            }
        }

        private static ConfigurationStorageServiceClient _configurationStorageService = null;
        public static ConfigurationStorageServiceClient ConfigurationStorageServiceClient
        {
            get
            {
                // Same lazy pattern: the first call pays for creating the client and later calls
                // reuse it.
                if (_configurationStorageService != null && _configurationStorageService.State == CommunicationState.Faulted)
                {
                    _configurationStorageService.Abort();
                    _configurationStorageService = null;
                }
                if (_configurationStorageService == null)
                {
                    _configurationStorageService = new ConfigurationStorageServiceClient();
                }
                return _configurationStorageService;
            }
        }

        private static CommonActionServiceClient _commonActionServiceClient = null;
        public static CommonActionServiceClient CommonActionServiceClient
        {
            get
            {
                // A shared client that has entered the faulted state is aborted and replaced with a
                // new one.
                if (_commonActionServiceClient != null && _commonActionServiceClient.State == CommunicationState.Faulted)
                {
                    _commonActionServiceClient.Abort();
                    _commonActionServiceClient = null;
                }
                if (_commonActionServiceClient == null)
                {
                    _commonActionServiceClient = new CommonActionServiceClient();
                }

                return _commonActionServiceClient;
            }
        }

        private static TorveNor.Design.Report.Service.ReportViewServiceClient _reportViewServiceClient = null;
        public static TorveNor.Design.Report.Service.ReportViewServiceClient ReportViewServiceClient
        {
            get
            {
                // Created on first use; every later caller gets this same instance until it faults.
                if (_reportViewServiceClient != null && _reportViewServiceClient.State == CommunicationState.Faulted)
                {
                    _reportViewServiceClient.Abort();
                    _reportViewServiceClient = null;
                }
                if (_reportViewServiceClient == null)
                {
                    _reportViewServiceClient = new TorveNor.Design.Report.Service.ReportViewServiceClient();
                }

                return _reportViewServiceClient;
            }
        }

        private static TorveNor.ServiceLayer.Services.PortalLock.PortalLockUtilsServiceClient _lockUtilsServiceClient = null;
        public static TorveNor.ServiceLayer.Services.PortalLock.PortalLockUtilsServiceClient LockUtilsServiceClient
        {
            get
            {
                // Created on first use and shared like the other service clients.
                if (_lockUtilsServiceClient != null && _lockUtilsServiceClient.State == CommunicationState.Faulted)
                {
                    _lockUtilsServiceClient.Abort();
                    _lockUtilsServiceClient = null;
                }
                if (_lockUtilsServiceClient == null)
                {
                    _lockUtilsServiceClient = new TorveNor.ServiceLayer.Services.PortalLock.PortalLockUtilsServiceClient();
                }

                return _lockUtilsServiceClient;
            }
        }
    }
}
