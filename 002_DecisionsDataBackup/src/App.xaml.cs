using System.Windows;

namespace Decisions.DataBackup
{
    /// <summary>
    /// The program's start: opens DecisionsDataBackupWindow (StartupUri in App.xaml).
    /// </summary>
    public partial class App : Application
    {
    }
}
