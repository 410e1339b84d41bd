/*
 * Loads one shared settings object from an XML file in the per-user local application data folder,
 * creating the folder and writing a defaults file the first time there is no file. Each static
 * property reads through GetSettings, so touching any of them loads the file. The public fields
 * are what XmlSerializer reads and writes, and elements missing from the file keep their
 * initializer values. In-memory changes, such as Program's -servicefetcher override or the
 * LaunchBrowserAlways setter, reach disk only through SaveSettings.
 */
using System;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using System.Xml.Serialization;
using System.IO;
using TorveNor;

namespace Decisions.CLI.Host
{
    [Serializable]
    public class Settings
    {
        // ============ Singleton and File ============
        private const string settingsFileName = "ClientSettings.xml";

        /// <summary>
        /// Null until the first GetSettings call; once loaded it is never replaced, so later edits
        /// to the file are not seen by the running process.
        /// </summary>
        private static Settings instance;

        /// <summary>
        /// Static, so it is not written to the XML file; changing it after loading does not reload
        /// the settings, but it does change where SaveSettings writes.
        /// </summary>
        public static string RepositoryFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DecisionsCLIHost");

        public static TorveNor.ServiceLayer.Services.ServiceManagement.BindingType DefaultProtocol
        {
            get
            {
                return GetSettings().defaultProtocol;
            }
        }

        public static string DefaultServiceFetcherServiceUrl
        {
            get
            {
                return GetSettings().defaultServiceFetcherServiceUrl; 
            }
        }

        public static string PortableActionServiceName
        {
            get
            {
                return GetSettings().portableActionServiceName;
            }
        }
        
        public static string FolderServiceName
        {
            get
            {
                return GetSettings().folderServiceName;
            }
        }

        public static string GroupServiceName
        {
            get
            {
                return GetSettings().groupServiceName;
            }
        }

        public static string AccountServiceName
        {
            get
            {
                return GetSettings().accountServiceName;
            }
        }

        public static string ServiceClientsFolder
        {
            get
            {
                return GetSettings().serviceClientsFolder;
            }
        }

        public static string WindowsLibrariesFolder
        {
            get
            {
                return GetSettings().windowsLibrariesFolder;
            }
        }

        public static string MovedDLLLocation
        {
            get
            {
                return GetSettings().movedDLLLocation;
            }
        }

        public static string SiteUrl
        {
            get
            {
                return GetSettings().siteUrl;
            }
        }

        public static bool LaunchBrowserAlways
        {
            get
            {
                return GetSettings().launchBrowserAlways;
            }
            // Changes only the in-memory instance; call SaveSettings to keep the value.
            set
            {
                GetSettings().launchBrowserAlways = value;
            }
        }

        /// <summary>
        /// Program overwrites this and the URL below in memory when started with a net.pipe URI
        /// after -servicefetcher, so that run uses named pipes without touching the file.
        /// </summary>
        public BindingType defaultProtocol = BindingType.NetTcp;
        public string defaultServiceFetcherServiceUrl = "http://localhost/decisions/Decisions.CONTROLINSTANCE/ServiceFetcher";

        public string portableActionServiceName = "PortableActionService";
        public string folderServiceName = "FolderService";
        public string groupServiceName = "GroupService";
        public string accountServiceName = "AccountService";

        public string serviceClientsFolder = @".\ServiceClientsAssemblies";
        public string windowsLibrariesFolder = @".\WindowsLibraries";
        public string movedDLLLocation = @".\MovedDlls";
        public string siteUrl = "http://localhost/decisions";

        public bool launchBrowserAlways = false;

        // Log levels
        public bool LogFatal = true;
        /// <summary>
        /// Program reads each of these flags and LogFatal at startup and ORs the matching severity
        /// into Log.LoggingLevel; a false flag leaves that severity off.
        /// </summary>
        public bool LogError = true;
        public bool LogWarn = true;
        public bool LogInfo = true;
        public bool LogDebug = true;
        /// <summary>
        /// Program joins this name with RepositoryFolder to form the log file path.
        /// </summary>
        public string LogToFileName = @"logfile.log";

        private Settings()
        {
        }
        /// <summary>
        /// If deserialization throws, instance stays null and the exception propagates, so the next
        /// call reads the file again.
        /// </summary>
        public static Settings GetSettings()
        {
            if (instance == null)
            {
                string settingsFile = Path.Combine(RepositoryFolder, settingsFileName);
                var serializer = new XmlSerializer(typeof (Settings));

                Stream file = null;
                if (File.Exists(settingsFile))
                {
                    file = File.OpenRead(settingsFile);
                    instance = (Settings) serializer.Deserialize(file);
                    file.Close();
                }
                else
                {
                    // Only this branch creates the folder; SaveSettings does nothing without a
                    // loaded instance, so the folder exists by the time it writes.
                    if (!Directory.Exists(Path.GetDirectoryName(settingsFile))) Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
                    
                    instance = new Settings();
                    file = File.Create(settingsFile);
                    serializer.Serialize(file, instance);
                    file.Close();
                }
            }
            return instance;
        }
        public static void SaveSettings()
        {
            if (instance != null)
            {
                string settingsFile = Path.Combine(RepositoryFolder, settingsFileName);
                var serializer = new XmlSerializer(typeof(Settings));

                StreamWriter file = null;
                // CreateText overwrites any existing file with the whole current instance.
                file = File.CreateText(settingsFile);
                serializer.Serialize(file, instance);
                file.Close();
            }
        }

    }
}
