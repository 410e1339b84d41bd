// Stand-in for the platform server's data: not the maker's code. The service clients of this
// stand-in library answer from these tables, held in memory in the calling process, loaded from
// one JSON file a table in the data folder and written back when a call changes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Newtonsoft.Json;

namespace TorveNor.StandIn
{
    public static class PlatformStore
    {
        /// <summary>The app setting (or, failing that, environment variable) that names the data folder;
        /// a web app without either keeps its data in ~/App_Data.</summary>
        public const string DataFolderSetting = "TorveNor.DataFolder";

        private static readonly object sync = new object();
        private static readonly Dictionary<string, IList> tables = new Dictionary<string, IList>();
        private static string dataFolder;

        private static readonly JsonSerializerSettings json = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore
        };

        public static object Sync { get { return sync; } }

        /// <summary>The folder the tables live in; setting it drops what was loaded.</summary>
        public static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                {
                    string folder = ConfigurationManager.AppSettings[DataFolderSetting];
                    if (string.IsNullOrEmpty(folder))
                        folder = Environment.GetEnvironmentVariable(DataFolderSetting.Replace('.', '_').ToUpperInvariant());
                    if (string.IsNullOrEmpty(folder))
                        folder = System.Web.Hosting.HostingEnvironment.IsHosted ? "~/App_Data" : "data";
                    if (folder.StartsWith("~/") && System.Web.Hosting.HostingEnvironment.IsHosted)
                        folder = System.Web.Hosting.HostingEnvironment.MapPath(folder);
                    dataFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
                }
                return dataFolder;
            }
            set
            {
                lock (sync)
                {
                    dataFolder = value;
                    tables.Clear();
                }
            }
        }

        /// <summary>The rows of a table, read from {DataFolder}/{name}.json on first use.</summary>
        public static List<T> Table<T>(string name)
        {
            lock (sync)
            {
                IList table;
                if (!tables.TryGetValue(name, out table))
                {
                    string path = PathOf(name);
                    table = File.Exists(path)
                        ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path), json) ?? new List<T>()
                        : new List<T>();
                    tables[name] = table;
                }
                return (List<T>)table;
            }
        }

        /// <summary>Writes a changed table back to its file.</summary>
        public static void Save(string name)
        {
            lock (sync)
            {
                IList table;
                if (!tables.TryGetValue(name, out table))
                    return;
                Directory.CreateDirectory(DataFolder);
                File.WriteAllText(PathOf(name), JsonConvert.SerializeObject(table, json));
            }
        }

        /// <summary>A table that holds one object (settings and the like); a new one when the file is absent.</summary>
        public static T Single<T>(string name) where T : new()
        {
            lock (sync)
            {
                List<T> table = Table<T>(name);
                if (table.Count == 0)
                    table.Add(new T());
                return table[0];
            }
        }

        private static string PathOf(string name)
        {
            return Path.Combine(DataFolder, name + ".json");
        }
    }
}
