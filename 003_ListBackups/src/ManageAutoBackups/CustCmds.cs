/*
 * Holds shared RoutedCommand instances, each created once, that the settings panel and the backup
 * sets bind their Executed and CanExecute handlers to. The first constructor argument of each
 * command is its name.
 */
using System.Windows.Input;

namespace Ralroro.ManageAutoBackups
{
    public static class CustomCommands
    {
        public static ICommand PurgeOrphanedBupsCmd { get; } = new RoutedCommand("Delete all orphaned backups", typeof(CustomCommands));
        public static ICommand SaveSettingsCmd { get; } = new RoutedCommand("Save settings", typeof(CustomCommands));
        public static ICommand TrimAllBupSetsToMaxNoCmd { get; } = new RoutedCommand("Ensure all backaups have no more than maximum allowed.", typeof(CustomCommands));
        public static ICommand ExitCmd { get; } = new RoutedCommand("Exit", typeof(CustomCommands));
        public static ICommand RestoreToCmd { get; } = new RoutedCommand("Restore to...", typeof(CustomCommands));
        public static ICommand DeleteBupCmd { get; } = new RoutedCommand("Delete", typeof(CustomCommands));
        public static ICommand DeleteBupSetCmd { get; } = new RoutedCommand("Delete all backups for model", typeof(CustomCommands));
    }
}
