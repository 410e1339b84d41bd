/*
 * Runs the watcher as a Windows service. On start it sets up the service-layer instance settings,
 * moves the working directory to the install folder and deletes any Settings.xml there. It then
 * registers a ServiceHostManagerWatcher in ServicesHolder, publishes it over WCF using the
 * endpoints from WatcherSettings, and finally starts the ServiceWatcher thread. If any of these
 * three steps fails, OnStart logs the error, wraps it and rethrows it, so the service does not
 * start. On stop it halts the watcher thread and then unregisters the WCF service.
 */
using TorveNor;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities;
using DecisionsWCFServices.Utilities;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceProcess;

namespace DecisionsServiceWatcher
{
    public class DecisionsServiceWatcherService : ServiceBase
    {
        /// <summary>
        /// Used as the logger name and as the WCF registration key in OnStart and OnStop. It
        /// differs from the Windows service name set in InitializeComponent.
        /// </summary>
        private const string SERVICE_NAME = "DecisionsServiceWatcherService";
        private Log log = new TorveNor.Log(SERVICE_NAME);

        private System.ComponentModel.IContainer components = null;

        public DecisionsServiceWatcherService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Windows service entry point
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {

            // VirtualDirectory is null here. HttpEndpoint.GetUrl and WSHttpEndpoint.GetUrl later
            // read it when building URLs, so it must be set before the WCF registration below.
            TorveNor.ServiceLayer.Settings.InstanceSettings = new InstanceParameters(
                AppDomain.CurrentDomain.FriendlyName, //InstanceName
                AppDomain.CurrentDomain.BaseDirectory, //InstallDirectory
                null, //VirtualDirectory
                InstanceType.Testing, //DeploymentType
                AppDomain.CurrentDomain.BaseDirectory, //ProjectDirectory
                null, //RemoteServices
                null, //StorageInstance relative to project directory
                -1 //NetworkPort
                );

            // The bare file-name fallback in WatcherSettings.SettingsFilePath is resolved against
            // the current directory, so this makes it point at the install folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // Only Settings.xml is deleted. The watcher's own WatcherSettings.xml is left in
            // place.
            if(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml")))
            {
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"));
            }

            if (log.IsDebugEnabled)
                log.LogDebug(this, "starting SHM Watcher Win32Service");

            if(log.IsDebugEnabled)
                log.LogDebug(this, "Registering SHM Watcher WCF Service.");
            
            // This must run before the WCF registration, because that registration reads the
            // instance back out of ServicesHolder.
            try
            {
                // register import service host manager watcher
                ServicesHolder.RegisterService<IServiceHostManagerWatcher>(new ServiceHostManagerWatcher());
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error registering service instance for " + typeof(IServiceHostManagerWatcher).FullName);
                throw new Exception("error registering service instance for " + typeof(IServiceHostManagerWatcher).FullName, ex);
            }

            try
            {
                // This is the first call to WatcherSettings.GetSettings on start-up, so it also
                // reads WatcherSettings.xml, or creates it with default values.
                WCFServiceManager.GetInstance().RegisterService
                    (SERVICE_NAME, ServicesHolder.GetService<IServiceHostManagerWatcher>(), typeof(IServiceHostManagerWatcher), 
                    WatcherSettings.GetSettings().ServicesEndPoints, true);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(this, ex, "Error registering wcf service.");
                throw new Exception("Error registering wcf service.", ex);
            }

            try
            {
                // The watcher starts last, and starts in the TryingToConnect state.
                ServiceWatcher.Start();
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(this, ex, "Error starting watcher thread.");
                throw new Exception("Error starting watcher thread.", ex);
            }

        }
        /// <summary>
        /// Windows service stop entry point
        /// </summary>
        protected override void OnStop()
        {
            // Each step has its own try, so the WCF service is unregistered even if stopping the
            // watcher throws. Errors here are only logged.
            try
            {
                ServiceWatcher.Stop();
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(this, ex, "Error stopping watcher thread.");
            }
            try
            {
                WCFServiceManager.GetInstance().UnRegisterService(SERVICE_NAME);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(this, ex, "Error closing wcf service.");
            }
        }


        private void InitializeComponent()
        {
            // 
            // Service1
            // 
            this.ServiceName = "ServiceHostManagerWatcher";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
