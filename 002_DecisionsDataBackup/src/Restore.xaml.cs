/*
 * Drives the Restore page of the wizard window. It collects an install directory, a backup folder
 * and, for a remote or Oracle database, a folder for the database files, then passes these and the
 * checkbox choices to BackupHelper.Restore. The finish handler stops the platform services by
 * name, and MongoDB only when its data is restored, then runs the restore and restarts what it
 * stopped. The radio and checkbox handlers show or hide the database folder row by reading the
 * database type from the directory's settings file at the moment they fire.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using ServiceController = System.ServiceProcess.ServiceController;
using MessageBox = System.Windows.MessageBox;

namespace Decisions.DataBackup
{
    /// <summary>
    /// Interaction logic for Restore.xaml: the counterpart of Backup, putting a backup location's
    /// data back into the Decisions directory.
    /// </summary>
    public partial class Restore : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The shell window shared by every page; its title texts and LayoutRoot change as the
        /// pages change.
        /// </summary>
        private readonly DecisionsDataBackupWindow _window;
        private BackupHelper backupHelper = new BackupHelper();

        public Restore(DecisionsDataBackupWindow window)
        {
            InitializeComponent();
            _window = window;
            _window.tbTitle.Text = "Restore";
            _window.tbDescription.Text = "Restore Decisions Data";
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            _window.tbTitle.Text = "Data Backup Type";
            _window.tbDescription.Text = "Backup / Restore Decisions Data";
            // The new page replaces this one entirely, so the values entered here are lost on
            // Back.
            _window.LayoutRoot.Child = new BackupType(_window);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var messageBoxResult = MessageBox.Show("Are you sure you want to exit?", "Decisions DataBackup", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

            if (messageBoxResult == MessageBoxResult.Yes)
                _window.Close();
        }

        /// <summary>
        /// As in Backup; the services are stopped inside the try, so that the finally block starts
        /// them again also when a stop fails.
        /// </summary>
        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("To proceed with restore the necessary services will be stopped and will be started after the restore process is finished. Do you want to proceed?", "Decisions DataBackup", MessageBoxButton.YesNo);
            // These are declared outside the try so the finally block sees whichever controllers
            // were found; any that stay null are skipped by StartServices.
            ServiceController watcherService = null;
            ServiceController serviceHostService = null;
            ServiceController mongoService = null;
            if (result == MessageBoxResult.Yes)
            {
                try
                {
                    var services = ServiceController.GetServices();
                    // FirstOrDefault gives null when no service is installed under that exact
                    // name, and the stop and start helpers skip a null controller.
                    watcherService = services.FirstOrDefault(sc => sc.ServiceName == "ServiceHostManagerWatcher");
                    serviceHostService = services.FirstOrDefault(sc => sc.ServiceName == "ServiceHostManager");
                    BackupHelper.StopDecisionsServices(watcherService, serviceHostService);

                    if (checkRestoreMongo.IsChecked == true)
                    {
                        // MongoDB is looked up and stopped only when its data is restored;
                        // otherwise mongoService stays null and the finally block leaves MongoDB
                        // alone.
                        mongoService = services.FirstOrDefault(sc => sc.ServiceName == "MongoDB");
                        BackupHelper.StopMongoDBService(mongoService);
                    }

                    RestoreData();
                    MessageBox.Show("Restore Complete. Restarting Services.", "Database Restore", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Close is called before the finally block runs, so the services are restarted
                    // while the window closes, and StartServices waits up to two minutes for each
                    // service.
                    _window.Close();
                }
                catch (Exception ex)
                {
                    // Shows the whole exception text, stack trace included, and leaves the window
                    // open so the inputs can be changed and Finish pressed again.
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
                finally
                {
                    BackupHelper.StartServices(watcherService, serviceHostService, mongoService);
                }
            }
        }

        private void RestoreData()
        {
            // None is passed when no database is restored; otherwise the radio button picks Remote
            // or Local, which together with the database type decides between copying files and a
            // SQL Server RESTORE.
            DbServer dbServer = DbServer.None;
            if (checkRestoreDatabase.IsChecked == true)
                dbServer = rbRemote.IsChecked == true ? DbServer.Remote : DbServer.Local;

            // The backup box holds the backup location folder, and the database box holds the
            // folder that receives the database files; with a null progress callback the helper
            // reports nothing.
            backupHelper.Restore(txtDecisionsDirectory.Text, checkRestoreMongo.IsChecked == true, checkRestoreLucene.IsChecked == true,
                checkRestoreDatabase.IsChecked == true, txtBackupFile.Text, txtDBBackupFile.Text, dbServer, null);
        }

        private void btnBrowseDecisionsDirectory_Click(object sender, RoutedEventArgs e)
        {
            // Each browse button picks a folder; a cancelled dialog leaves the text box as it was.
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
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtDBBackupFile.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// The database file row follows the database type as on the Backup page.
        /// </summary>
        private void rbRemote_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing Remote shows the row for any type other than Oracle; a directory with no
            // settings file reads as an empty type and so counts as not Oracle.
            if (!backupHelper.GetDataBaseType(txtDecisionsDirectory.Text).ToLower().Equals("oracle"))
                selectDbFileGrid.Visibility = Visibility.Visible;
        }

        private void rbRemote_Unchecked(object sender, RoutedEventArgs e)
        {
            // Leaving Remote hides the row only for types other than Oracle, so for Oracle the row
            // stays as the database checkbox set it.
            if (!backupHelper.GetDataBaseType(txtDecisionsDirectory.Text).ToLower().Equals("oracle"))
                selectDbFileGrid.Visibility = Visibility.Collapsed;
        }

        private void checkRestoreDatabase_Checked(object sender, RoutedEventArgs e)
        {
            // For Oracle the row appears as soon as the database restore is chosen, Local or
            // Remote; for other types it waits for Remote.
            if (backupHelper.GetDataBaseType(txtDecisionsDirectory.Text).ToLower().Equals("oracle"))
                selectDbFileGrid.Visibility = Visibility.Visible;
        }

        private void checkRestoreDatabase_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking hides the row for every database type, whatever the radio buttons say.
            selectDbFileGrid.Visibility = Visibility.Collapsed;
        }
    }
}
