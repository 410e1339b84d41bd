/*
 * First wizard page, where the user chooses backup or restore; each button replaces the shared
 * window's LayoutRoot content with the matching page and hands the window on to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Decisions.DataBackup
{
    /// <summary>
    /// Interaction logic for BackupType.xaml
    /// </summary>
    public partial class BackupType
    {
        private readonly DecisionsDataBackupWindow _window;

        public BackupType(DecisionsDataBackupWindow window)
        {
            InitializeComponent();
            _window = window;
        }

        /// <summary>
        /// This constructor leaves _window unset, so the button handlers have no window to navigate
        /// with.
        /// </summary>
        public BackupType()
        {
            InitializeComponent();
        }

        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            _window.LayoutRoot.Child = new Restore(_window);
        }

        private void btnBackup_Click(object sender, RoutedEventArgs e)
        {
            _window.LayoutRoot.Child = new Backup(_window);
        }
    }
}
