/*
 * Keeps one static WCF client for each backend service: folder, configuration storage, common
 * actions, report view and portal locking. Each property getter passes its field through
 * DropIfFaulted and, if the result is null, stores a newly constructed client. A caller therefore
 * receives the stored client unless it had faulted or none existed yet. The getters take no lock,
 * and apart from aborting a faulted client they never open or close one.
 */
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
        /// <summary>A shared client that has faulted is aborted and dropped, so that a new one is made.</summary>
        private static T DropIfFaulted<T>(T client) where T : class, ICommunicationObject
        {
            // Only the Faulted state causes a drop; a client in any other state, such as Created,
            // Opened or Closed, is returned unchanged.
            if (client != null && client.State == CommunicationState.Faulted)
            {
                // Abort ends the channel without a close handshake, whereas calling Close on a
                // faulted communication object would throw.
                client.Abort();
                // Null tells the calling getter to construct a replacement.
                return null;
            }
            return client;
        }

        private static FolderServiceClient _folderService;
        public static FolderServiceClient FolderServiceClient
        {
            get
            {
                // Storing the result back is what discards the aborted client; without this
                // assignment the faulted instance would stay in the field and be returned.
                _folderService = DropIfFaulted(_folderService);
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
                _configurationStorageService = DropIfFaulted(_configurationStorageService);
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
                _commonActionServiceClient = DropIfFaulted(_commonActionServiceClient);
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
                _reportViewServiceClient = DropIfFaulted(_reportViewServiceClient);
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
                // This is the same drop-then-create order as the other getters: a faulted client
                // must be cleared first so that the null check can replace it.
                _lockUtilsServiceClient = DropIfFaulted(_lockUtilsServiceClient);
                if (_lockUtilsServiceClient == null)
                {
                    _lockUtilsServiceClient = new TorveNor.ServiceLayer.Services.PortalLock.PortalLockUtilsServiceClient();
                }

                return _lockUtilsServiceClient;
            }
        }
    }
}
