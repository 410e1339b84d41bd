/*
 * Implements the WCF contract by driving the "Service Host Manager" Windows service through
 * ServiceController. Stopping first halts the ServiceWatcher thread, then stops the service and
 * waits for it to stop. It then restarts the watcher in the WaitingForService state, so the
 * watcher does not start the service again by itself. Starting only starts the Windows service and
 * waits for Running. A watcher left waiting notices that status and goes back to connecting. Every
 * failure is logged, wrapped and rethrown to the WCF caller.
 */
using TorveNor;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.ServiceModel;
using System.ServiceProcess;

namespace DecisionsServiceWatcher
{
    /// <summary>
    /// IncludeExceptionDetailInFaults sends the wrapped exception details back to WCF clients
    /// inside faults.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class ServiceHostManagerWatcher : IServiceHostManagerWatcher
    {
        private static readonly Log log = new Log(typeof(ServiceHostManagerWatcher));

        #region IServiceHostManagerWatcher Members

        public void StopService(AbstractUserContext context)
        {

            // The running check queries the service's current status. Any status other than
            // Running, including pending states, is treated as already stopped.
            if (!IsServiceRunning(context))
            {
                log.LogError(null, String.Format("win32 service '{0}' is already stopped", "Service Host Manager"));
                throw new Exception(String.Format("win32 service '{0}' is already stopped", "Service Host Manager"));
            }

            log.LogDebug(null, "stopping watcher");

            try
            {
                // The watcher must be halted before the service is stopped. Otherwise its
                // TryingToStartService state would start the service again as soon as the
                // connection drops.
                ServiceWatcher.Stop();
            }
            catch (Exception ex)
            {

                log.LogError(null, ex, "error stopping watcher.");
                throw new Exception("error stopping watcher.", ex);
            }

            log.LogDebug(null, "stopping win32 service '{0}'", "Service Host Manager");

            try
            {
                ServiceController winService = new ServiceController("Service Host Manager");
                winService.Stop();
                // The timeout comes from settings. With the default of 2, WaitForStatus waits up
                // to two minutes and then throws, and that exception is wrapped below.
                TimeSpan timeout = TimeSpan.FromMinutes(WatcherSettings.Win32ServiceOperationTimeoutInMinutes);
                log.LogDebug(null, "waiting for 'Stopped' status of win32 service '{0}'. TimeOut = '{1}'", "Service Host Manager", timeout);
                winService.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            }
            catch (Exception ex)
            {

                log.LogError(null, ex, "error stopping win32 service Service Host Manager");
                throw new Exception("error stopping win32 service Service Host Manager", ex);
            }

            log.LogDebug(null, "waiting for win32 service '{0}' is running to start watching. Putting watcher in 'wait'...", "Service Host Manager");
            
            try
            {
                // Restarts the watcher thread in WaitingForService. It blocks on the Running
                // status instead of starting the service, so the stop holds until StartService or
                // something else starts it.
                ServiceWatcher.Wait();
            }
            catch (Exception ex)
            {

                log.LogError(null, ex, "error putting watcher in 'wait'.");
                throw new Exception("error putting watcher in 'wait'.", ex);
            }


        }

        public void StartService(AbstractUserContext context)
        {
            log.LogDebug(null, "starting win32 service '{0}'", "Service Host Manager");

            // Only the Running status refuses the call. A service that is stopped, paused or
            // pending is sent Start.
            if (IsServiceRunning(context))
            {
                log.LogError(null, String.Format("win32 service '{0}' is already running", "Service Host Manager"));
                throw new Exception(String.Format("win32 service '{0}' is already running", "Service Host Manager"));
            }

            try
            {
                ServiceController winService = new ServiceController("Service Host Manager");
                // There is no watcher step here. A watcher parked by StopService is already
                // waiting for Running and moves on to TryingToConnect once it sees it.
                winService.Start();
                TimeSpan timeout = TimeSpan.FromMinutes(WatcherSettings.Win32ServiceOperationTimeoutInMinutes);
                log.LogDebug(null, "waiting for 'Running' status of win32 service '{0}'. TimeOut = '{1}'", "Service Host Manager", timeout);
                winService.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch (Exception ex)
            {

                log.LogError(null, ex, "error starting win32 service Service Host Manager");
                throw new Exception("error starting win32 service Service Host Manager", ex);
            }

        }

        public bool IsServiceRunning(AbstractUserContext context)
        {

            log.LogDebug(null, "checking if win32 service '{0}' is running", "Service Host Manager");

            try
            {
                // A new ServiceController is created for each call, so Status reflects the state
                // at that moment. A missing service surfaces as an exception, which is wrapped
                // below.
                ServiceController winService = new ServiceController("Service Host Manager");
                return winService.Status == ServiceControllerStatus.Running;
            }
            catch (Exception ex)
            {

                log.LogError(null, ex, "Error checking if win32 service Service Host Manager is running");
                throw new Exception("Error checking if win32 service Service Host Manager is running", ex);
            }


        }

        #endregion
    }
}
