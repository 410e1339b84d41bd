/*
 * Exercises BackupHelper on a throwaway install under a unique temp folder. The constructor writes
 * MongoDB and Lucene files, a Settings.xml and a remote database backup file there, lists three
 * services in ServiceManager.xml beside the test binaries and starts them. Finish repeats the
 * pages' stop, work and restart sequence. Running reads each service's pid file and /proc to show
 * the tests whether its process is alive. Tests run one at a time because the files in the
 * binaries folder are shared.
 */
extern alias watcher;
extern alias winservices;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using Decisions.DataBackup;
using Xunit;
using ServiceController = System.ServiceProcess.ServiceController;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataBackup.Tests
{
    /// <summary>
    /// A Decisions directory with settings, MongoDB data and a Lucene index, a remote database's
    /// backup file, and the three services the pages stop (stand-in programs, running).
    /// </summary>
    public class DataBackupTests : IDisposable
    {
        private static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        // the watcher under the name its installer gives it
        private static readonly string[] serviceNames = { ((winservices::System.ServiceProcess.ServiceInstaller)new watcher::DecisionsServiceWatcher.ProjectInstaller().Installers[1]).ServiceName, "ServiceHostManager", "MongoDB" };
        private readonly string folder = Path.Combine(Path.GetTempPath(), "databackup-" + Guid.NewGuid().ToString("N"));
        private readonly string install, backup, dbFile;
        private readonly BackupHelper helper = new BackupHelper();

        public DataBackupTests()
        {
            install = Path.Combine(folder, "Decisions");
            backup = Path.Combine(folder, "backup");
            dbFile = Path.Combine(folder, "remote", "decisions-remote.bak");
            Write(install, "MongoDB/data/db/collection-1.wt", "mongo collection");
            Write(install, "MongoDB/data/journal/j.1", "mongo journal");
            Write(install, "Lucene/segments_2", "lucene segments");
            Write(install, "Lucene/_0.cfs", "lucene compound file");
            Write(folder, "remote/decisions-remote.bak", "remote database backup");
            Settings("SqlServer");
            // Each service runs sleep 300, so once started it stays alive for five minutes unless
            // it is stopped.
            File.WriteAllText(Path.Combine(bin, "ServiceManager.xml"), "<services>" +
                string.Concat(serviceNames.Select(name => "<service name='" + name + "' command='sleep 300' />")) + "</services>");
            foreach (ServiceController service in ServiceController.GetServices())
                service.Start();
        }

        public void Dispose()
        {
            // Stops only the services whose processes are alive, then deletes every per-service
            // pid and log file.
            foreach (string name in serviceNames.Where(Running))
                new ServiceController(name).Stop();
            foreach (string name in serviceNames)
                foreach (string extension in new[] { ".pid", ".log" })
                    File.Delete(Path.Combine(bin, name + extension));
            File.Delete(Path.Combine(bin, "ServiceManager.xml"));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Rewrites Settings.xml with the given database type. The two-second connect timeout keeps
        /// the SqlException expected in the failing test short.
        /// </summary>
        private void Settings(string databaseType)
        {
            Write(install, "Settings.xml", "<Settings><DatabaseType>" + databaseType + "</DatabaseType>" +
                "<ConnectionString>Data Source=127.0.0.1,18870;Initial Catalog=decisions;User ID=sa;Password=secret;Connect Timeout=2</ConnectionString></Settings>");
        }

        private static void Write(string root, string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
            File.WriteAllText(Path.Combine(root, path), text);
        }

        /// <summary>
        /// Keys are paths with the root cut off and the leading separator kept, so trees under
        /// different roots compare by layout and text: root .../MongoDB with file
        /// .../MongoDB/data/journal/j.1 gives the key /data/journal/j.1.
        /// </summary>
        private static Dictionary<string, string> Files(string root)
        {
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories).ToDictionary(file => file.Substring(root.Length), File.ReadAllText);
        }

        private static string Pid(string name)
        {
            string pidFile = Path.Combine(bin, name + ".pid");
            return File.Exists(pidFile) ? File.ReadAllText(pidFile) : null;
        }

        /// <summary>
        /// State Z after the closing parenthesis of the name marks an exited process that has not
        /// been reaped, so it counts as stopped. With no pid file the path becomes /proc//stat, and
        /// that read, like a read for a vanished process, fails with an IOException and gives
        /// false.
        /// </summary>
        private static bool Running(string name)
        {
            try { return !File.ReadAllText("/proc/" + Pid(name) + "/stat").Contains(") Z "); }
            catch (IOException) { return false; }
        }

        /// <summary>What the pages' Finish button does around the helper's work.</summary>
        private static void Finish(bool mongo, Action work)
        {
            var services = ServiceController.GetServices();
            ServiceController sc1 = services.FirstOrDefault(sc => sc.ServiceName == "ServiceHostManagerWatcher");
            ServiceController sc2 = services.FirstOrDefault(sc => sc.ServiceName == "ServiceHostManager");
            // MongoDB is looked up and stopped only when mongo is set; otherwise sc3 is still null
            // when it is passed to StartServices.
            ServiceController sc3 = null;
            BackupHelper.StopDecisionsServices(sc1, sc2);
            if (mongo)
            {
                sc3 = services.FirstOrDefault(sc => sc.ServiceName == "MongoDB");
                BackupHelper.StopMongoDBService(sc3);
            }
            try
            {
                work();
            }
            finally
            {
                // Because this runs in finally, the services restart even when the work throws.
                BackupHelper.StartServices(sc1, sc2, sc3);
            }
        }

        [Fact]
        public void StartupUriNamesTheWindowWhereTheBuildPutsIt()
        {
            string app = File.ReadAllText(Path.Combine(bin, "../../../../../002_DecisionsDataBackup/src/App.xaml"));
            // WPF stores a compiled page under its lowercased path with .baml, so
            // StartupUri="MainWindow.xaml" would need the key mainwindow.baml in the assembly's
            // g.resources.
            string baml = Regex.Match(app, "StartupUri=\"(.+)\\.xaml\"").Groups[1].Value.ToLowerInvariant() + ".baml";
            using (var resources = new ResourceReader(typeof(BackupHelper).Assembly.GetManifestResourceStream("DecisionsDataBackup.g.resources")))
                Assert.Contains(baml, resources.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
        }

        [Fact]
        public void BackupCopiesTheChosenDataWhileTheServicesAreStopped()
        {
            // Every pid must differ afterwards, which shows that each service was restarted and
            // not left untouched.
            string[] before = serviceNames.Select(Pid).ToArray();
            var stoppedDuringCopy = new List<bool>();
            Finish(true, () => helper.Backup(install, true, true, true, backup, dbFile, DbServer.Remote,
                step => stoppedDuringCopy.Add(serviceNames.All(name => !Running(name)))));

            // With MongoDB, Lucene and the database all chosen, the callback must fire three
            // times, each time with all three services down.
            Assert.Equal(3, stoppedDuringCopy.Count);
            Assert.All(stoppedDuringCopy, Assert.True);
            Assert.Equal(Files(Path.Combine(install, "MongoDB")), Files(Path.Combine(backup, "MongoDB")));
            Assert.Equal(Files(Path.Combine(install, "Lucene")), Files(Path.Combine(backup, "Lucene")));
            Assert.Equal("remote database backup", File.ReadAllText(Path.Combine(backup, "Database", "decisions-remote.bak")));
            Assert.All(serviceNames, name => Assert.True(Running(name)));
            Assert.Empty(before.Intersect(serviceNames.Select(Pid)));
        }

        [Fact]
        public void FailedBackupStillStartsTheServicesAgain()
        {
            // a local SQL Server is backed up by the server named in the settings, here one that is not there
            Assert.ThrowsAny<SqlException>(() => Finish(false, () => helper.Backup(install, false, true, true, backup, dbFile, DbServer.Local, null)));
            // Lucene was copied before the database step failed.
            Assert.True(Directory.Exists(Path.Combine(backup, "Lucene")));
            // MongoDB was never stopped here because mongo is false, yet all three services must
            // be running.
            Assert.All(serviceNames, name => Assert.True(Running(name)));

            // The temp folder passed as the install has no MongoDB folder directly inside it, and
            // Backup must throw DirectoryNotFoundException; the services must still come back.
            Assert.Throws<DirectoryNotFoundException>(() => Finish(true, () => helper.Backup(folder, true, false, false, backup, "", DbServer.None, null)));
            Assert.All(serviceNames, name => Assert.True(Running(name)));
        }

        [Fact]
        public void RestorePutsTheBackupBackInPlaceOfTheCurrentData()
        {
            Dictionary<string, string> original = Files(install);
            helper.Backup(install, true, true, true, backup, dbFile, DbServer.Remote, null);
            // A changed file, an added file and a deleted file: matching the original tree
            // afterwards shows that Restore replaces the current data instead of merging into it.
            Write(install, "MongoDB/data/db/collection-1.wt", "changed after the backup");
            Write(install, "Lucene/_1.cfs", "added after the backup");
            File.Delete(Path.Combine(install, "MongoDB/data/journal/j.1"));

            string dbTarget = Path.Combine(folder, "to-remote");
            Finish(true, () => helper.Restore(install, true, true, true, backup, dbTarget, DbServer.Remote, null));

            Assert.Equal(original, Files(install));
            // For a remote server, the database backup file is copied into the target folder under
            // its own name.
            Assert.Equal("remote database backup", File.ReadAllText(Path.Combine(dbTarget, "decisions-remote.bak")));
            Assert.All(serviceNames, name => Assert.True(Running(name)));
        }

        [Fact]
        public void DatabaseTypeComesFromTheInstallSettingsAndOracleAlwaysUsesTheGivenFile()
        {
            Assert.Equal("SqlServer", helper.GetDataBaseType(install));
            Assert.Equal("", helper.GetDataBaseType(""));

            Settings("Oracle");
            Assert.Equal("oracle", helper.GetDataBaseType(install).ToLower());
            // The SQL Server local case contacts the server, but an Oracle install copies the
            // given file into backup/Database even with DbServer.Local.
            helper.Backup(install, false, false, true, backup, dbFile, DbServer.Local, null);
            Assert.Equal("remote database backup", File.ReadAllText(Path.Combine(backup, "Database", "decisions-remote.bak")));
        }
    }
}
