/*
 * Drives the backup page of the wizard. The user picks a Decisions directory, a backup folder and,
 * for a database backup, a server kind and a file. Finish asks for confirmation, stops the
 * Decisions services (and MongoDB when its box is checked), then runs BackupData, which turns the
 * check boxes and radio buttons into flags for BackupHelper.Backup. A finally block restarts the
 * services whatever the outcome. Whether the database file picker is shown depends on the database
 * type BackupHelper reads from the Decisions directory text box, so that directory should be
 * filled in before the database options are changed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ServiceController = System.ServiceProcess.ServiceController;
using MessageBox = System.Windows.MessageBox;

namespace Decisions.DataBackup
{
    /// <summary>
    /// Which database server a backup targets; None stays when the database box is unchecked or no
    /// server radio button is set.
    /// </summary>
    public enum DbServer
    {
        None,
        Local,
        Remote
    }

    /// <summary>
    /// Interaction logic for Backup.xaml
    /// </summary>
    public partial class Backup : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Host window shared by every page; its title, description and LayoutRoot content are
        /// rewritten as the user moves between pages.
        /// </summary>
        private readonly DecisionsDataBackupWindow _window;
        private BackupHelper backupHelper = new BackupHelper();

        public Backup(DecisionsDataBackupWindow window)
        {
            InitializeComponent();
            _window = window;
            _window.tbTitle.Text = "Backup";
            _window.tbDescription.Text = "Backup Decisions Data";
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // The titles are set back here because BackupType's constructor does not set them, so
            // they would keep this page's text.
            _window.tbTitle.Text = "Data Backup Type";
            _window.tbDescription.Text = "Backup / Restore Decisions Data";
            _window.LayoutRoot.Child = new BackupType(_window);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var messageBoxResult = MessageBox.Show("Are you sure you want to exit?", "Decisions DataBackup", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

            if (messageBoxResult == MessageBoxResult.Yes)
                _window.Close();
        }

        public string DBConnectionString { get; set; }
        public string DataBaseType { get; set; }

        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("To proceed with backup the necessary services will be stopped and will be started after the backup process is finished. Do you want to proceed?", "Decisions DataBackup", MessageBoxButton.YesNo);
            // Declared outside the Yes branch so the finally block can pass whichever services
            // were found; a service missing from the machine stays null after FirstOrDefault.
            ServiceController watcherService = null;
            ServiceController serviceHostService = null;
            ServiceController mongoService = null;
            if (result == MessageBoxResult.Yes)
            {
                var services = ServiceController.GetServices();

                watcherService = services.FirstOrDefault(sc => sc.ServiceName == "ServiceHostManagerWatcher");
                serviceHostService = services.FirstOrDefault(sc => sc.ServiceName == "ServiceHostManager");

                // The Decisions services are stopped before MongoDB and before any data is backed
                // up.
                BackupHelper.StopDecisionsServices(watcherService, serviceHostService);

                if (checkBackupMongo.IsChecked == true)
                {
                    // mongoService stays null unless MongoDB is backed up. That way the MongoDB service is
                    // stopped and restarted only for a MongoDB backup.
                    mongoService = services.FirstOrDefault(sc => sc.ServiceName == "MongoDB");
                    BackupHelper.StopMongoDBService(mongoService);
                }

                try
                {
                    BackupData();
                    MessageBox.Show("Backup Complete. Restarting Services.", "Database Backup", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    _window.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
                finally
                {
                    // Runs both after success (after Close) and after an exception, so the
                    // services are restarted either way; mongoService is still null here unless
                    // MongoDB was selected.
                    BackupHelper.StartServices(watcherService, serviceHostService, mongoService);
                }
            }
        }

        private void BackupData()
        {
            bool isMongoBackup = false;
            bool isLuceneBackup = false;
            bool isDatabaseBackup = false;
            DbServer dbServer = DbServer.None;

            if (checkBackupLucene.IsChecked == true)
                isLuceneBackup = true;

            if (checkBackupMongo.IsChecked == true)
                isMongoBackup = true;

            // dbServer changes only when the database box is checked; if neither radio button is
            // checked it stays None, and Remote is tested last so it wins if both read as checked.
            if (checkBackupDatabase.IsChecked == true)
            {
                isDatabaseBackup = true;
                if (rbLocal.IsChecked == true)
                    dbServer = DbServer.Local;
                if (rbRemote.IsChecked == true)
                    dbServer = DbServer.Remote;
            }
            // txtBackupFile holds a folder chosen with the folder browser, while txtDBBackupFile
            // holds a single file path; the last argument is passed as null.
            backupHelper.Backup(txtDecisionsDirectory.Text, isMongoBackup, isLuceneBackup, isDatabaseBackup, txtBackupFile.Text, txtDBBackupFile.Text, dbServer, null);
        }

        private void btnBrowseDecisionsDirectory_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtDecisionsDirectory.Text = dialog.SelectedPath;
            }
        }

        private void btnBrowseBackupFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtBackupFile.Text = dialog.SelectedPath;
            }
        }

        private void btnBrowseDBBackupFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtDBBackupFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// For a remote database that is not Oracle the file picker is shown; for Oracle its
        /// visibility is left as checkBackupDatabase_Checked set it.
        /// </summary>
        private void rbRemote_Checked(object sender, RoutedEventArgs e)
        {
            if (!backupHelper.GetDataBaseType(txtDecisionsDirectory.Text).ToLower().Equals("oracle"))
                selectDbFileGrid.Visibility = Visibility.Visible;
        }

        private void rbRemote_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!backupHelper.GetDataBaseType(txtDecisionsDirectory.Text).ToLower().Equals("oracle"))
                selectDbFileGrid.Visibility = Visibility.Collapsed;
        }

        private void checkBackupDatabase_Checked(object sender, RoutedEventArgs e)
        {
            // For Oracle the file picker appears as soon as a database backup is chosen, before
            // any server choice.
            if (backupHelper.GetDataBaseType(txtDecisionsDirectory.Text).ToLower().Equals("oracle"))
                selectDbFileGrid.Visibility = Visibility.Visible;
        }

        private void checkBackupDatabase_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking always hides the picker, whatever the database type or server choice.
            selectDbFileGrid.Visibility = Visibility.Collapsed;
        }
    }
}
