/*
 * Checks the startup arguments: with none it shows a usage message and exits with code 1,
 * otherwise it stores the first argument as MainWindow.AutoBackupRoot before normal startup
 * continues.
 */
namespace Ralroro.ManageAutoBackups
{
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            if (e.Args.Length == 0)
            {
                System.Windows.MessageBox.Show("Usage: ListBackups <auto-backup root folder>", "ListBackups");
                System.Environment.Exit(1);
            }
            ManageAutoBackups.MainWindow.AutoBackupRoot = e.Args[0];
            base.OnStartup(e);
        }
    }
}
