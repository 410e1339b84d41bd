using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Linq;
using ServiceController = System.ServiceProcess.ServiceController;
using ServiceControllerStatus = System.ServiceProcess.ServiceControllerStatus;

namespace Decisions.DataBackup
{
    /// <summary>
    /// The work behind the Backup and Restore pages. A Decisions directory keeps its settings in
    /// Settings.xml (DatabaseType, ConnectionString), its MongoDB data in MongoDB\data and its
    /// Lucene index in Lucene. A backup location holds the same folders under the same names, and
    /// the database backup in Database.
    /// </summary>
    public class BackupHelper
    {
        private const string SettingsFile = "Settings.xml";
        private const string LuceneFolder = "Lucene";
        private const string DatabaseFolder = "Database";
        private static readonly string MongoFolder = Path.Combine("MongoDB", "data");
        private static readonly TimeSpan ServiceTimeout = TimeSpan.FromMinutes(2);

        /// <summary>
        /// The DatabaseType of the directory's Settings.xml ("SqlServer", "Oracle"), or "" while the
        /// directory holds no settings (the pages ask with whatever the directory box holds).
        /// </summary>
        public string GetDataBaseType(string installDirectory)
        {
            return ReadSetting(installDirectory, "DatabaseType") ?? "";
        }

        /// <summary>
        /// Copies the chosen data of the Decisions directory to the backup location. A local SQL
        /// Server backs its database up into the location itself; for a remote server or Oracle the
        /// database backup file made there is copied in.
        /// </summary>
        public void Backup(string installDirectory, bool isMongoBackup, bool isLuceneBackup, bool isDatabaseBackup,
            string backupLocation, string dbBackupFile, DbServer dbServer, Action<string> progress)
        {
            if (isMongoBackup)
                CopyFolder(Path.Combine(installDirectory, MongoFolder), Path.Combine(backupLocation, MongoFolder), progress);
            if (isLuceneBackup)
                CopyFolder(Path.Combine(installDirectory, LuceneFolder), Path.Combine(backupLocation, LuceneFolder), progress);
            if (!isDatabaseBackup)
                return;
            string databaseFolder = Path.Combine(backupLocation, DatabaseFolder);
            Directory.CreateDirectory(databaseFolder);
            if (UsesDatabaseBackupFile(installDirectory, dbServer))
            {
                progress?.Invoke("copying " + dbBackupFile + " to " + databaseFolder);
                File.Copy(dbBackupFile, Path.Combine(databaseFolder, Path.GetFileName(dbBackupFile)), true);
            }
            else
            {
                progress?.Invoke("backing up the database to " + databaseFolder);
                RunDatabaseCommand(installDirectory, "BACKUP DATABASE @database TO DISK = @file WITH INIT", databaseFolder);
            }
        }

        /// <summary>
        /// Puts the chosen data of the backup location back into the Decisions directory, in place
        /// of what is there. A local SQL Server restores its database from the backup; for a remote
        /// server or Oracle the backup's database files are copied to dbBackupFolder, to be
        /// restored there.
        /// </summary>
        public void Restore(string installDirectory, bool isMongoRestore, bool isLuceneRestore, bool isDatabaseRestore,
            string backupLocation, string dbBackupFolder, DbServer dbServer, Action<string> progress)
        {
            if (isMongoRestore)
                CopyFolder(Path.Combine(backupLocation, MongoFolder), Path.Combine(installDirectory, MongoFolder), progress);
            if (isLuceneRestore)
                CopyFolder(Path.Combine(backupLocation, LuceneFolder), Path.Combine(installDirectory, LuceneFolder), progress);
            if (!isDatabaseRestore)
                return;
            string databaseFolder = Path.Combine(backupLocation, DatabaseFolder);
            if (UsesDatabaseBackupFile(installDirectory, dbServer))
            {
                progress?.Invoke("copying " + databaseFolder + " to " + dbBackupFolder);
                Directory.CreateDirectory(dbBackupFolder);
                foreach (string file in Directory.GetFiles(databaseFolder))
                    File.Copy(file, Path.Combine(dbBackupFolder, Path.GetFileName(file)), true);
            }
            else
            {
                progress?.Invoke("restoring the database from " + databaseFolder);
                RunDatabaseCommand(installDirectory, "RESTORE DATABASE @database FROM DISK = @file WITH REPLACE", databaseFolder);
            }
        }

        /// <summary>
        /// The watcher is stopped first, or it would start the service host again.
        /// </summary>
        public static void StopDecisionsServices(ServiceController watcher, ServiceController serviceHostManager)
        {
            StopService(watcher);
            StopService(serviceHostManager);
        }

        public static void StopMongoDBService(ServiceController mongoDB)
        {
            StopService(mongoDB);
        }

        /// <summary>
        /// MongoDB first, as the service host uses it; the watcher last, as it would start the
        /// service host itself. A null controller (service not installed or not chosen) is skipped.
        /// </summary>
        public static void StartServices(ServiceController watcher, ServiceController serviceHostManager, ServiceController mongoDB)
        {
            StartService(mongoDB);
            StartService(serviceHostManager);
            StartService(watcher);
        }

        private static void StopService(ServiceController service)
        {
            if (service == null || service.Status == ServiceControllerStatus.Stopped)
                return;
            service.Stop();
            service.WaitForStatus(ServiceControllerStatus.Stopped, ServiceTimeout);
        }

        private static void StartService(ServiceController service)
        {
            if (service == null || service.Status != ServiceControllerStatus.Stopped)
                return;
            service.Start();
            service.WaitForStatus(ServiceControllerStatus.Running, ServiceTimeout);
        }

        /// <summary>
        /// The pages show the database file row for a remote server, and for Oracle always.
        /// </summary>
        private bool UsesDatabaseBackupFile(string installDirectory, DbServer dbServer)
        {
            return dbServer == DbServer.Remote || GetDataBaseType(installDirectory).ToLower().Equals("oracle");
        }

        /// <summary>
        /// Runs a backup or restore statement on the SQL Server of the directory's connection
        /// string, for its database and the file DATABASE.bak in the given folder.
        /// </summary>
        private static void RunDatabaseCommand(string installDirectory, string sql, string databaseFolder)
        {
            var builder = new SqlConnectionStringBuilder(ReadSetting(installDirectory, "ConnectionString"));
            string database = builder.InitialCatalog;
            builder.InitialCatalog = "master";
            using (var connection = new SqlConnection(builder.ConnectionString))
            using (var command = new SqlCommand(sql, connection) { CommandTimeout = 0 })
            {
                command.Parameters.AddWithValue("@database", database);
                command.Parameters.AddWithValue("@file", Path.GetFullPath(Path.Combine(databaseFolder, database + ".bak")));
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Replaces the target folder with a copy of the source folder.
        /// </summary>
        private static void CopyFolder(string source, string target, Action<string> progress)
        {
            progress?.Invoke("copying " + source + " to " + target);
            if (!Directory.Exists(source))
                throw new DirectoryNotFoundException("Could not find the folder '" + source + "'.");
            if (Directory.Exists(target))
                Directory.Delete(target, true);
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(source))
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)), null);
        }

        private static string ReadSetting(string installDirectory, string name)
        {
            string settings = Path.Combine(installDirectory, SettingsFile);
            return File.Exists(settings) ? (string)XDocument.Load(settings).Root.Element(name) : null;
        }
    }
}
