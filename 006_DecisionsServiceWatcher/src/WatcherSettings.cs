/*
 * Holds the watcher's tunable values as one lazily loaded, XML-backed instance. The first call to
 * GetSettings reads WatcherSettings.xml from the application base directory, or creates it with
 * the field defaults if it is missing. The static accessors each go through GetSettings, so any
 * first access triggers that load. Setters change only the cached instance, and SaveSettings
 * writes it back. ServicesEndPoints turns the host and port fields into the WCF endpoint list that
 * the Windows service registers. The two endpoint classes build their HTTP URLs from the
 * service-layer VirtualDirectory.
 */
using TorveNor;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using System;
using System.IO;
using System.Xml.Serialization;

namespace DecisionsServiceWatcher
{
    [Serializable]
    public class WatcherSettings
    {
        /// <summary>
        /// Settings file name
        /// </summary>
        const string settingsFileName = "WatcherSettings.xml";

        /// <summary>
        /// Time to wait for win32 service to change state
        /// </summary>
        public int win32ServiceOperationTimeoutInMinutes = 2;

        /// <summary>
        /// interval between trying to start service i case of failure
        /// </summary>
        public int failToStartRetryIntervalInSeconds = 1;

        /// <summary>
        /// Interval between trying to start win32 service if connection with shm fails.
        /// </summary>
        public int waitAfterConnectionLostInSeconds = 1;

        /// <summary>
        /// Port the Watcher uses to monitor connection with SHM.
        /// </summary>
        public int watcherSocketPort = 20999;

        /// <summary>
        /// These public fields are written to and read from the XML file like the ones above. The
        /// HTTP and WS-HTTP endpoints share HttpPort.
        /// </summary>
        public int HttpPort = 80;
        public int TcpPort = 10082;
        public string HostName = "localhost";

        // prevent external instansiation
        private WatcherSettings()
        {
        }

        #region static members

        /// <summary>
        /// This stays null until GetSettings succeeds, or until the create branch assigns the
        /// defaults.
        /// </summary>
        private static WatcherSettings instance = null;

        private static Log log = new Log("Settings");

        /// <summary>
        /// Returns the full path of the settings file
        /// </summary>
        public static string SettingsFilePath
        {
            get
            {
                // If the base directory is unavailable, the bare file name is returned and
                // resolves against the current working directory.
                if (AppDomain.CurrentDomain == null ||
                 AppDomain.CurrentDomain.BaseDirectory == null)
                {
                    if (AppDomain.CurrentDomain == null)
                        log.LogError(null, "AppDomain.CurrentDomain is null");
                    else
                        log.LogError(null, "AppDomain.CurrentDomain.BaseDirectory is null");
                    return settingsFileName;
                }
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settingsFileName);
            }
        }


        public EndPointDefinition[] ServicesEndPoints
        {
            get
            {
                // A new array is built on every read, so edits to HostName or the ports show up in
                // the next read. This gives four endpoints: HTTP and WS-HTTP on HttpPort, a named
                // pipe, and TCP on TcpPort, which defaults to 10082.
                return new EndPointDefinition[] 
                {
                    new HttpEndpoint(HostName, HttpPort),
                    new WSHttpEndpoint(HostName, HttpPort),
                    new NetNamedEndPointDefinition(HostName),
                    new NetTcpEndPointDefinition(HostName, TcpPort)
                };
            }
        }

        /// <summary>
        /// Returns settings. Creates settings file if none present.
        /// </summary>
        /// <returns></returns>
        public static WatcherSettings GetSettings()
        {
            // The file is read only once per process. Later calls return the cached instance even
            // if the file changes.
            if (instance == null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(WatcherSettings));
                if (File.Exists(SettingsFilePath))
                {
                    log.LogDebug(null, "reading settings from '{0}'...", SettingsFilePath);
                    try
                    {
                        Stream xmlFile = File.OpenRead(SettingsFilePath);
                        // If deserializing fails, the exception is wrapped and instance stays
                        // null, so the next call tries the file again.
                        instance = (WatcherSettings)serializer.Deserialize(xmlFile);
                        xmlFile.Close();
                    }
                    catch (Exception ex)
                    {
                        log.LogError(null, ex, "error reading settings file " + SettingsFilePath);
                        throw new Exception("error reading settings file " + SettingsFilePath, ex);
                    }
                }
                else
                {
                    log.LogDebug(null, "creating settings file '{0}'...", SettingsFilePath);
                    try
                    {
                        // The instance is assigned before the file is written. If writing fails,
                        // the defaults remain cached and later calls return them without a file.
                        instance = new WatcherSettings();
                        Stream xmlFile = File.Create(SettingsFilePath);
                        serializer.Serialize(xmlFile, instance);
                        xmlFile.Flush();
                        xmlFile.Close();
                    }
                    catch (Exception ex)
                    {
                        log.LogError(null, ex, "error creating settings file " + SettingsFilePath);
                        throw new Exception("error creating settings file " + SettingsFilePath, ex);
                    }
                }

            }
            return instance;
        }

        public static void SaveSettings()
        {
            // Nothing is written unless settings were loaded first, because the accessors and
            // GetSettings are the only things that fill instance.
            if (instance != null)
            {
                log.LogDebug(null, "saving settings file '{0}'...", SettingsFilePath);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(WatcherSettings));
                    // File.Create truncates any existing file, so the whole instance replaces what
                    // was on disk.
                    Stream xmlFile = File.Create(SettingsFilePath);
                    serializer.Serialize(xmlFile, instance);
                    xmlFile.Close();
                }
                catch (Exception ex)
                {
                    log.LogError(null, ex, "error saving settings file " + SettingsFilePath);
                    throw new Exception("error saving settings file " + SettingsFilePath, ex);
                }
            }
            else if (log.IsWarnEnabled)
                log.LogWarn(null, "SaveSettings was invoked but settings were never reader. No action taken.");

        }

        #endregion


        #region accessors tothe instance

        /// <summary>
        /// Got it from: http://support.microsoft.com/?scid=kb%3Ben-us%3B311550&x=9&y=10
        /// </summary>
        public static int Win32ServiceOperationTimeoutInMinutes
        {
            // The value is in minutes. The default is 2, and callers turn it into a TimeSpan of
            // the same length.
            get { return GetSettings().win32ServiceOperationTimeoutInMinutes; }
            set { GetSettings().win32ServiceOperationTimeoutInMinutes = value; }
        }

        public static int WaitAfterConnectionLostInSeconds
        {
            get { return GetSettings().waitAfterConnectionLostInSeconds; }
            set { GetSettings().waitAfterConnectionLostInSeconds = value; }
        }

        public static int FailToStartRetryIntervalInSeconds
        {
            get { return GetSettings().failToStartRetryIntervalInSeconds; }
            set { GetSettings().failToStartRetryIntervalInSeconds = value; }
        }

        public static int WatcherSocketPort
        {
            // There is no setter, so this port can be changed only in the XML file.
            get { return GetSettings().watcherSocketPort; }
        }

        #endregion

    }

    public class HttpEndpoint : BasicHTTPEndPointDefinition
    {
        /// <summary>
        /// Host and port go to the base definition. Only the URL shape differs.
        /// </summary>
        public HttpEndpoint(string host, int port) : base(host, port)
        {
        }

        public override string GetUrl(string serviceName)
        {
            return string.Format("http://{0}:{1}/{3}/ServiceHostWatcher/{2}", Host, Port, serviceName, TorveNor.ServiceLayer.Settings.InstanceSettings.VirtualDirectory).Replace("//ServiceHostWatcher/", "/ServiceHostWatcher/");
        }
    }
    public class WSHttpEndpoint : WSHTTPEndPointDefinition
    {
        public WSHttpEndpoint(string host, int port) : base(host, port)
        {
        }

        public override string GetUrl(string serviceName)
        {
            // This URL is the same as the HTTP one plus a "/WSHTTP" suffix, which keeps the two
            // endpoints at distinct addresses on the shared HttpPort.
            return string.Format("http://{0}:{1}/{3}/ServiceHostWatcher/{2}/WSHTTP", Host, Port, serviceName, TorveNor.ServiceLayer.Settings.InstanceSettings.VirtualDirectory).Replace("//ServiceHostWatcher/", "/ServiceHostWatcher/");
        }
    }
}
