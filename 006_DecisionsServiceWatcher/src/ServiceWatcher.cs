/*
 * Runs a background thread that keeps the "Service Host Manager" Windows service alive. It does
 * this by pinging a loopback TCP socket and starting the service whenever the connection is lost.
 * The thread is a state machine: WatcherEngine loops forever and calls one handler for
 * currentState. Each handler returns the next state, which SetState stores. All fields are static
 * and shared between that thread and the callers of Start, Stop and Wait, which can come from the
 * Windows service and from WCF. Wait is Stop followed by a restart in WaitingForService. A thread
 * must be stopped before a new one is started, because Start overwrites watcherThread and
 * winservice.
 */
using TorveNor;
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;

namespace DecisionsServiceWatcher
{
    static class ServiceWatcher
    {
        #region static member

        private static Log log = new TorveNor.Log("ServiceWatcher");

        /// <summary>
        /// This holds the single engine thread. Start replaces it without checking for a running
        /// one, and Stop aborts it and sets it back to null.
        /// </summary>
        private static Thread watcherThread = null;
        /// <summary>
        /// The engine reads this on every loop pass, and callers set it through SetState.
        /// </summary>
        private static State currentState = State.Stopped;

        /// <summary>
        /// TryConnecting creates this connection and CheckConnection pings over it. Stop closes it.
        /// </summary>
        private static TcpClient client;
        /// <summary>
        /// Start creates this controller and the engine thread reuses it. TryStartService calls
        /// Refresh before reading Status, so the status it sees is current.
        /// </summary>
        private static ServiceController winservice;

        #endregion

        public enum State
        {
            Stopped = 0,
            /// <summary>
            /// In this state the engine opens a TCP connection to the loopback watcher port. It
            /// goes to CheckingConnection on success and to TryingToStartService on failure.
            /// </summary>
            TryingToConnect = 1,
            /// <summary>
            /// In this state the engine pings the connection about every half second until two
            /// writes in a row fail.
            /// </summary>
            CheckingConnection = 2,
            /// <summary>
            /// In this state the engine starts the Windows service if it is stopped, and moves to
            /// TryingToConnect once the service is running.
            /// </summary>
            TryingToStartService = 3,
            /// <summary>
            /// In this state the engine only waits for the Running status and never starts the
            /// service itself. StopService parks the watcher here.
            /// </summary>
            WaitingForService = 4
        }

        #region public properties


        public static State CurrentState
        {
            get
            {
                return currentState;
            }
        }

        #endregion

        /// <summary>
        /// Starts watcher.
        /// </summary>
        public static void Start()
        {
            // The public start always begins by trying to connect, so a service that is already
            // running is picked up without being started again.
            Start(State.TryingToConnect);
        }

        private static void Start(State state)
        {
            winservice = new ServiceController("Service Host Manager");
            try
            {
                watcherThread = new Thread(WatcherEngine);
                watcherThread.IsBackground = true;
                // The state is set before the thread starts. Otherwise the new thread could read
                // the previous state, Stopped, and exit at once.
                SetState(state);
                watcherThread.Start();
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error starting watcher thread.");
                throw new Exception("error starting watcher thread.", ex);
            }

        }

        public static void Stop()
        {
            try
            {
                // Failures are swallowed so that the connection is still closed and the state
                // reset, even if aborting the thread throws.
                if (watcherThread != null)
                    watcherThread.Abort();
            }
            catch
            {
            }
            try
            {
                if (client != null)
                    client.Close();
            }
            catch
            {
            }
            watcherThread = null;
            client = null;

            // Resetting to Stopped also means that a thread which outlived the abort would exit at
            // its next loop pass.
            SetState(State.Stopped);
        }

        public static void Wait()
        {
            log.LogDebug(null, "stopping watcher engine");
            try
            {
                Stop();
            }
            catch(Exception ex)
            {
                log.LogError(null, ex, "error stopping watcher engine");
                throw new Exception("error stopping watcher engine", ex);
            }
            log.LogDebug(null, "starting watcher engine in 'WaitingForService' state");

            try
            {
                // The new thread waits for Running and does not start the service. After that wait
                // it goes back to TryingToConnect.
                Start(State.WaitingForService);
            }
            catch(Exception ex)
            {
                log.LogError(null, ex, "error starting watcher engine in 'WaitingForService' state");
                throw new Exception("error starting watcher engine in 'WaitingForService' state", ex);
            }
        }


        private static void SetState(State state)
        {
            // Only real changes are logged, so CheckingConnection returning itself on every ping
            // does not flood the log.
            if (currentState != state)
            {
                log.LogDebug(null, "Watcher State : {0}", state);
                currentState = state;
            }
        }

        /// <summary>
        /// Thw watcher engine thread
        /// </summary>
        private static void WatcherEngine()
        {

            // The loop never ends on its own. It ends only through the Stopped case, an abort from
            // Stop, or a wrapped exception from a handler, which leaves the thread.
            while (true)
            {
                State state;
                switch (currentState)
                {
                    case State.CheckingConnection:
                        try
                        {
                            state = CheckConnection();
                        }
                        catch (ThreadAbortException )
                        {
                            log.LogDebug(null, "watcher thread is being aborted.");
                            throw;
                        }
                        catch (Exception ex)
                        {
                            log.LogError(null, ex, "error checking connection");
                            throw new Exception("error checking connection", ex);
                        }
                        SetState(state);
                        break;
                    case State.TryingToConnect:
                        try
                        {
                            state = TryConnecting();
                        }
                        catch (ThreadAbortException )
                        {
                            log.LogDebug(null, "watcher thread is being aborted.");
                            throw;
                        }
                        catch (Exception ex)
                        {

                            log.LogError(null, ex, "error trying to connect");
                            throw new Exception("error trying to connect", ex);
                        }
                        SetState(state);
                        break;
                    case State.TryingToStartService:
                        try
                        {
                            state = TryStartService();
                        }
                        catch (ThreadAbortException )
                        {
                            log.LogDebug(null, "watcher thread is being aborted.");
                            throw;
                        }
                        catch (Exception ex)
                        {

                            log.LogError(null, ex, "error trying to start service");
                            throw new Exception("error trying to start service", ex);
                        }
                        SetState(state);
                        break;
                    // The thread reaches this case if Stop set the state while the thread was
                    // still running. It returns quietly.
                    case State.Stopped:
                        //shouldn't be here
                        log.LogError(null, "WatcherEngine is not suppose to be running on 'Stopped' state");
                        return;
                    case State.WaitingForService:
                        try
                        {
                            state = WaitForService();
                        }
                        catch (ThreadAbortException )
                        {
                            log.LogDebug(null, "watcher thread is being aborted.");
                            throw;
                        }
                        catch (Exception ex)
                        {

                            log.LogError(null, ex, "error waiting for service to be 'Running'");
                            throw new Exception("error waiting for service to be 'Running'", ex);
                        }
                        SetState(state);
                        break;
                    // This is reached only if currentState holds a value outside the enum. The
                    // exception ends the thread.
                    default:
                        //shouldn't happen
                        log.LogError(null, "invalid state " + currentState.ToString());
                        throw new NotSupportedException("invalid state" + currentState.ToString());
                }
            }
        }

        /// <summary>
        /// Tries to connect to the WatcherManager, returns the proper state.
        /// </summary>
        /// <returns></returns>
        private static State TryConnecting()
        {
            // A new TcpClient is made on each attempt, and it replaces the shared client that
            // CheckConnection and Stop use.
            client = new TcpClient();
            try
            {
                client.Connect(new IPEndPoint(IPAddress.Loopback, WatcherSettings.WatcherSocketPort));
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "cannot connect to SHM. IP : " + IPAddress.Loopback.ToString() + ", Port : " + WatcherSettings.WatcherSocketPort.ToString());
                return State.TryingToStartService;
            }
            return State.CheckingConnection;

        }


        /// <summary>
        /// Checks connection with WatcherManager, returns the proper state.
        /// </summary>
        /// <returns></returns>
        private static State CheckConnection()
        {
            // This gets the stream of the client opened by TryConnecting, which always runs first
            // because only it returns CheckingConnection.
            NetworkStream stream = client.GetStream();

            // ping the service
            try
            {
                // The half-second sleep sets the ping rate. Each ping is a single zero byte, and
                // its content is not checked.
                Thread.Sleep(500);
                stream.WriteByte(0);
            }
            catch (ThreadAbortException )
            {
                throw;
            }
            catch (Exception ex)
            {
                // give the service a chance to respond just in case the connection wasn't lost yet
                log.LogDebug(null, "error in connection with shm. trying again...\r\n error details : {0}", ex);

                // One failed write is not trusted. The engine waits 100 ms and writes once more
                // before it decides the connection is gone.
                Thread.Sleep(100);
                try
                {
                    stream.WriteByte(0);
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception ex2)
                {
                    // will still catch this exception so this engine wont die if we send packages too quickly
                    log.LogDebug(null, "error in connection with shm again. will wait {0} seconds and try to start shm service.\r\n error details : {1}", WatcherSettings.WaitAfterConnectionLostInSeconds, ex2);


                    // With the default of 1 second, the engine sleeps 1 × 1000 = 1000 ms before it
                    // tries to start the service.
                    Thread.Sleep(WatcherSettings.WaitAfterConnectionLostInSeconds * 1000);

                    return State.TryingToStartService;
                }
            }

            // A successful write keeps the engine in CheckingConnection, so the next pass pings
            // again.
            return State.CheckingConnection;

        }


        /// <summary>
        /// Checks if service is stooped in which case it tries to start it. 
        /// If service is already running it changes state to TryingToConnect. 
        /// If service start times-out we keep trying in the TryingToStartService state. 
        /// If it fails we also stay in the TryingToStartService but we first wait.
        /// </summary>
        /// <returns></returns>
        private static State TryStartService()
        {

            ServiceControllerStatus status;
            try
            {
                winservice.Refresh();
                status = winservice.Status;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error querying SHM Win32Service status");

                // If the status cannot be read, the engine waits FailToStartRetryIntervalInSeconds
                // (1000 ms by default) and stays in this state.
                Thread.Sleep(WatcherSettings.FailToStartRetryIntervalInSeconds * 1000);
                return State.TryingToStartService;
            }
            if (status == ServiceControllerStatus.Stopped)
            {
                try
                {
                    winservice.Start();
                    // The wait is new TimeSpan(0, minutes, 0). With the default of 2, it waits up
                    // to two minutes for Running.
                    winservice.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, WatcherSettings.Win32ServiceOperationTimeoutInMinutes, 0));
                }
                catch (ThreadAbortException )
                {
                    throw;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    // timeout occured, start again
                    log.LogDebug(null, "timeout waiting for service to be running. Will try again.");
                    // A timeout returns at once with no sleep, so the next pass reads the status
                    // again and starts the service only if it is stopped.
                    return State.TryingToStartService;
                }
                catch (Exception ex)
                {

                    if (log.IsErrorEnabled)
                        log.LogError(null, ex, "error trying to start SHM Win32Service");

                    Thread.Sleep(WatcherSettings.FailToStartRetryIntervalInSeconds * 1000);
                    return State.TryingToStartService;
                }

                // The service started, so the engine reconnects to check that its socket answers.
                return State.TryingToConnect;
            }
            else if (status == ServiceControllerStatus.Running)
            {
                // win service is running, check connection
                return State.TryingToConnect;
            }
            else
            {
                // Pending or paused statuses are polled again every 500 ms until they settle as
                // Stopped or Running.
                Thread.Sleep(500);
                return State.TryingToStartService;
            }
        }

        /// <summary>
        /// Waits for service to be running and then goes back to connecting.
        /// </summary>
        /// <returns></returns>
        private static State WaitForService()
        {
            try
            {
                // The wait polls the controller's status until Running or until the timeout. The
                // service is never started from here.
                winservice.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, WatcherSettings.Win32ServiceOperationTimeoutInMinutes, 0));
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                // timeout occured, start again
                log.LogDebug(null, "timeout waiting for service to be running. will keep waiting.");
                // A timeout just repeats the wait, so the watcher can stay parked for as long as
                // the service stays down.
                return State.WaitingForService;
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error waiting for 'Running' status of service");
                Thread.Sleep(WatcherSettings.FailToStartRetryIntervalInSeconds * 1000);
                return State.WaitingForService;
            }
            return State.TryingToConnect;
        }
    }
}
