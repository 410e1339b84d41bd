/*
 * Main window that hosts the wizard; it opens on the BackupType page and passes itself so each
 * page can swap the LayoutRoot content.
 */
using System.Windows;

namespace Decisions.DataBackup
{
    /// <summary>
    /// Interaction logic for DecisionsDataBackupWindow.xaml
    /// </summary>
    public partial class DecisionsDataBackupWindow
    {
        public DecisionsDataBackupWindow()
        {
            InitializeComponent();
            LayoutRoot.Child = new BackupType(this);
        }
    }
}
