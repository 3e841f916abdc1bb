/*
 * Shows one entry per model container folder under AutoBackupRoot, each listing its backup folders
 * by name in descending order, and routes the restore and delete commands to the subject selected
 * in SubjectsList. The constructor reads the folders once, so AutoBackupRoot must be set before
 * the window is built. Any command that may remove a container folder is followed by
 * dropDeletedSets, which keeps Subjects in step with the disk. Closing is cancelled whenever the
 * settings control's SaveIfNeededAndOk returns false.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Ralroro.ManageAutoBackups
{
    /// <summary>
    /// Lists the backed-up models under AutoBackupRoot and their backups, and hosts the settings.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Backup folder names are four digits followed by five two-digit groups, each group
        /// preceded by exactly one non-digit character; any other subfolder of a container is
        /// ignored.
        /// </summary>
        private static readonly Regex bupFolderName = new Regex(@"^\d{4}\D\d\d\D\d\d\D\d\d\D\d\d\D\d\d$");

        public MainWindow()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against the window itself, so Subjects is reachable by
            // name.
            DataContext = this;
            SettingsCtl.TheMainWindow = this;
            // The Executed handlers call selected without a null check. When nothing is selected,
            // CanExecute leaves e.CanExecute false, so WPF never runs Executed.
            CommandBindings.Add(new CommandBinding(CustomCommands.RestoreToCmd,
                (s, e) => selected.RestoreToCmdExecuted(s, e), (s, e) => selected?.RestoreToCmdCanExecute(s, e)));
            CommandBindings.Add(new CommandBinding(CustomCommands.DeleteBupCmd,
                (s, e) => selected.DeleteBupCmdExecuted(s, e), (s, e) => selected?.DeleteBupCmdCanExecute(s, e)));
            // Deleting a whole set removes its container folder, so the list is pruned afterwards.
            CommandBindings.Add(new CommandBinding(CustomCommands.DeleteBupSetCmd,
                (s, e) => { selected.DeleteBupSetCmdExecuted(s, e); dropDeletedSets(); }, (s, e) => selected?.DeleteBupSetCmdCanExecute(s, e)));
            readBupSubjects();
        }

        /// <summary>The root folder holding one container folder per backed-up model.</summary>
        public static string AutoBackupRoot { get; set; }

        public ObservableCollection<BupSubject> Subjects { get; } = new ObservableCollection<BupSubject>();

        private BupSubject selected => SubjectsList.SelectedItem as BupSubject;

        public void TrimAllBupSetsToMaxNo()
        {
            foreach (var subject in Subjects)
                subject.TrimBackupSet(SettingsCtl.SettingMaxBupsPerModel);
            dropDeletedSets();
        }

        private void readBupSubjects()
        {
            // Containers without a path file are skipped. The path file's trimmed text is split
            // into the file name without its extension and the folder.
            foreach (var container in Directory.GetDirectories(AutoBackupRoot))
            {
                var pathFile = Path.Combine(container, BupSubject.PathFileName);
                if (!File.Exists(pathFile)) continue;
                var orgSdfFp = File.ReadAllText(pathFile).Trim();
                var subject = new BupSubject(container, Path.GetFileNameWithoutExtension(orgSdfFp), Path.GetDirectoryName(orgSdfFp));
                // With fixed-width digit groups, the descending name sort puts the largest digit
                // sequence first.
                foreach (var folder in Directory.GetDirectories(container).Select(Path.GetFileName)
                             .Where(f => bupFolderName.IsMatch(f)).OrderByDescending(f => f))
                    subject.Bups.Add(new BupDateTime(folder, folder));
                Subjects.Add(subject);
            }
        }

        private void dropDeletedSets()
        {
            // ToList takes a snapshot first, because removing items from Subjects while
            // enumerating it would throw.
            foreach (var subject in Subjects.Where(s => !Directory.Exists(s.BupContainer)).ToList())
                Subjects.Remove(subject);
        }

        private void PurgeOrphanedBupsCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var orphans = Subjects.Where(s => s.IsOrphanedBackup).ToList();
            var resp = MessageBox.Show($"Are you sure that you want to delete all of the backups of the {orphans.Count} models that no longer exist?",
                "Delete orphaned backups", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (resp != MessageBoxResult.Yes) return;
            // DeleteBupSet returns message text, and the messages from all orphans are joined. An
            // empty result means no error dialog is shown.
            var fails = orphans.Aggregate("", (current, subject) => current + subject.DeleteBupSet());
            dropDeletedSets();
            if (!string.IsNullOrEmpty(fails))
                MessageBox.Show($"The following messages were generated during the deletion:-\n{fails}", "Delete orphaned backups errors",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        private void ExitCmdExecuted(object sender, ExecutedRoutedEventArgs e) => Close();

        private void MainWindowClosing(object sender, CancelEventArgs e) => e.Cancel = !SettingsCtl.SaveIfNeededAndOk();
    }
}
