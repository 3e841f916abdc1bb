/*
 * Models one backed-up sdf/slf file pair and the list of timestamped backups held in its container
 * folder, and holds the handlers for restoring and deleting them. The constructor derives the
 * original and backup paths. It flags the set as orphaned when the original sdf is gone, and
 * otherwise reads the sdf as XML to list its Title values. Restore and delete act on bupsSelected,
 * which numSelected rebuilds from the IsSelected flags inside the CanExecute handlers, so those
 * checks must run before the Executed handlers. Deletion removes files first and then folders,
 * collecting failure text instead of stopping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows;
using System.Xml.Linq;
using MessageBox = System.Windows.MessageBox;

namespace Ralroro.ManageAutoBackups
{
    public class BupSubject : System.ComponentModel.INotifyPropertyChanged
    {
        public const string PathFileName = "pathfile.txt";

        /// <summary>
        /// Filled only by numSelected; a restore uses the backup at index 0.
        /// </summary>
        private List<BupDateTime> bupsSelected = new List<BupDateTime>();

        public BupSubject(string bupContainer, string orgFileName, string orgFilePath)
        {
            OrgFileName = orgFileName;
            OrgSdfFileName = orgFileName + ".sdf";
            OrgSlfFileName = orgFileName + ".slf";
            OrgFilePath = orgFilePath;
            OrgSdfFileFp = Path.Combine(OrgFilePath, OrgSdfFileName);
            OrgSlfFileFp = Path.Combine(OrgFilePath, OrgSlfFileName);
            BupContainer = bupContainer;
            PathFileFp = Path.Combine(bupContainer, PathFileName);
            // A set is orphaned when the original sdf no longer exists at its recorded path.
            IsOrphanedBackup = !File.Exists(OrgSdfFileFp);
            Titles = "Titles: (Not available)";
            if (!IsOrphanedBackup)
            {
                // The sdf is parsed as XML, and every Title element at any depth is appended on
                // its own line. If there are none, the "(Not available)" text stays.
                var rootElement = XDocument.Load(OrgSdfFileFp).Root;
                var titleElements = rootElement?.Descendants("Title");
                var titles = titleElements?.ToList();
                if ((titles != null) && (titles.Count > 0))
                {
                    Titles = "Titles:-\n";
                    foreach (var titleElement in titles)
                        Titles = $"{Titles}{titleElement.Value}\n";
                }
            }
        }

        public string OrgFileName { get; set; }
        public string OrgSdfFileName { get; set; }
        public string OrgSlfFileName { get; set; }
        public string OrgFilePath { get; set; }
        public string OrgSdfFileFp { get; set; }
        public string OrgSlfFileFp { get; set; }
        public string PathFileFp { get; set; }
        public string BupContainer { get; set; }
        public bool IsOrphanedBackup { get; set; }
        public string Titles { get; set; }
        public ObservableCollection<BupDateTime> Bups { get; set; } = new ObservableCollection<BupDateTime>();

        public void TrimBackupSet(int maxBupsPerModel)
        {
            // For example, 7 backups with a maximum of 5 removes indices 6 and then 5, keeping the
            // first five; a maximum of 0 deletes the whole set, container folder included.
            if (Bups.Count <= maxBupsPerModel) return;
            if (maxBupsPerModel == 0)
            {
                DeleteBupSet();
                return;
            }
            for (var i = Bups.Count - 1; i >= maxBupsPerModel; i--)
            {
                var toGo = Bups[i];
                // Each entry is removed from the list before its files are deleted, with error
                // messages turned off.
                Bups.RemoveAt(i);
                deleteBup(toGo, false);
            }
        }

        #region restoring

        public void RestoreToCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // RestoreToCmdCanExecute filled bupsSelected, and it enables this command only when
            // exactly one backup is selected.
            var toRestore = bupsSelected[0];
            if (restoreSelected(toRestore))
            {
                MessageBox.Show($"Restored the backup of {toRestore.DispValue}");
            }
        }

        public void RestoreToCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = numSelected() == 1;
        }

        private bool restoreSelected(BupDateTime toRestore)
        {
            var resolved = false;
            using (var dia = new FolderBrowserDialog())
            {
                // The dialog starts in the original folder only when the original sdf is missing
                // there; otherwise it starts with no path preselected.
                var lastRestorePath = File.Exists(OrgSdfFileFp) ? "" : OrgFilePath;
                dia.SelectedPath = lastRestorePath;

                do
                {
                    var res = dia.ShowDialog();
                    // Cancel ends without restoring; any other result that is not OK shows the
                    // dialog again.
                    if (res == DialogResult.Cancel) break;
                    if (res != DialogResult.OK) continue;

                    lastRestorePath = dia.SelectedPath;
                    // A plain prefix test on the path string keeps restores out of the backup root
                    // and everything below it.
                    if (lastRestorePath.StartsWith(MainWindow.AutoBackupRoot))
                    {
                        var tryAgain = MessageBox.Show("You cannot restore a backup into an Auto-Backup folder - try  a different location", "Not allowed to save here", MessageBoxButton.OKCancel, MessageBoxImage.Error);
                        if (tryAgain == MessageBoxResult.Cancel) break;
                        continue;
                    }
                    var sdfPath = Path.Combine(lastRestorePath, OrgSdfFileName);
                    var slfPath = Path.Combine(lastRestorePath, OrgSlfFileName);
                    // Bit 1 marks an existing sdf and bit 2 an existing slf, so 3 means both are
                    // present.
                    var overwriteFlag = (File.Exists(sdfPath) ? 1 : 0) | (File.Exists(slfPath) ? 2 : 0);
                    if (overwriteFlag > 0)
                    {
                        var existing = "";
                        switch (overwriteFlag)
                        {
                            case 1:
                                existing = $"{OrgSdfFileName} already exists in '{lastRestorePath}'";
                                break;
                            case 2:
                                existing = $"{OrgSlfFileName} already exists in '{lastRestorePath}'";
                                break;
                            case 3:
                                existing =
                                    $"{OrgSdfFileName} and {OrgSlfFileName} already exist in '{lastRestorePath}'";
                                break;
                        }

                        // Yes accepts the folder, No returns to the folder dialog, and Cancel
                        // stops without restoring.
                        var confirmRes = MessageBox.Show(
                            $"{existing}\n\n Is it ok to overwrite with the backed up files?", "Confirm overwrite?",
                            MessageBoxButton.YesNoCancel);
                        if (confirmRes == MessageBoxResult.Yes) // go for it
                        {
                            resolved = true;
                            break;
                        }

                        if (confirmRes == MessageBoxResult.No) continue;
                        if (confirmRes == MessageBoxResult.Cancel) break;
                    }

                    // There is no conflict, so the chosen folder is accepted as it is.
                    resolved = true;
                } while (!resolved);

                // Files are copied only after a folder has been accepted.
                if (resolved) resolved = copyBackupTo(toRestore, lastRestorePath);
            }

            return (resolved);
        }

        private bool copyBackupTo(BupDateTime bupDt, string dest)
        {
            // Each backup lives at BupContainer/FolderValue/OrgFileName with .sdf and .slf
            // extensions; both copies overwrite any existing files.
            var bupPath = Path.Combine(BupContainer, bupDt.FolderValue, OrgFileName);
            var toPath = Path.Combine(dest, OrgFileName);
            try
            {
                File.Copy(bupPath + ".sdf", toPath + ".sdf", true);
                File.Copy(bupPath + ".slf", toPath + ".slf", true);
            }
            catch (Exception ex)
            {
                // Any exception from either copy is reported and turned into false; an sdf that
                // was already copied is not removed.
                MessageBox.Show($"Failed to restore the backup to '{dest}':-\n{ex.Message}", "Restore error",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        #endregion

        #region deletion etc.

        public void DeleteBupCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var label = System.IO.Path.Combine(OrgFilePath, OrgSdfFileName);
            var r = "";
            var them = "it";
            // Chooses singular or plural wording depending on how many backups are selected.
            if (bupsSelected.Count > 1)
            {
                r = "s";
                them = "them";
            }

            var mesg =
                $"Are you sure that you want to delete the following backup{r} of\n{label}:-\n";
            foreach (var bup in bupsSelected)
            {
                mesg += $"\n    {bup.DispValue}";
            }
            mesg += $"\n\nClick Yes to delete {them}, or No to leave {them} undeleted.";

            var resp = MessageBox.Show(mesg, "Confirm deletion", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (resp == MessageBoxResult.Yes)
            {
                deleteSelected();
            }
        }

        public void DeleteBupCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = numSelected() > 0;
        }

        private void deleteSelected()
        {
            var failed = ""; // can get ugly if we keep deleting
            foreach (var bup in bupsSelected)
            {
                // Messages are suppressed for each backup and all failures are gathered into one
                // report; only fully deleted backups leave the list.
                var retVal = deleteBup(bup, false);
                failed += retVal;
                if (string.IsNullOrEmpty(retVal))
                {
                    Bups.Remove(bup);
                }
            }

            if (!string.IsNullOrEmpty(failed))
            {
                MessageBox.Show("Failed to delete the following:-\n" + failed + "\nBackup not deleted.",
                    "Failed deletion", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Cleared so that stale entries are not acted on again; the next CanExecute check
            // rebuilds it.
            bupsSelected.Clear();
        }

        public void DeleteBupSetCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            var resp = MessageBox.Show($"Are you sure that you want to delete all of the backups for this model:-\n{OrgSdfFileFp}",
                "Delete set of backups", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (resp == MessageBoxResult.Yes)
            {
                var fails = DeleteBupSet();
                if (!string.IsNullOrEmpty(fails))
                {
                    MessageBox.Show($"The following messages were generated during the deletion of backup set {OrgSdfFileFp}\n{fails}", "Delete backup set errors",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Handled was set at the start and is reset to false only when the deletion
                    // produced failure text.
                    e.Handled = false;
                }
            }
        }

        public void DeleteBupSetCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, even for a set with no backups.
            e.CanExecute = true;
        }

        public string DeleteBupSet()
        {
            // Each deleteBup call shows its own error box when something fails and returns its
            // failure text, and these texts are joined together.
            var fails = Bups.Aggregate("", (current, bup) => current + deleteBup(bup)); // delete all of the backups
            Bups.Clear(); // get rid of the list (for subsequent updates of UI)
            // The path file and then the container are deleted last. Directory.Delete is not
            // recursive here, so the container is removed only once everything inside it is gone.
            if (!deleteOne(PathFileFp)) fails += $"Failed to delete path file in folder {BupContainer}\n";
            if (!deleteOne(BupContainer, true)) fails +=
                $"Failed to delete folder {BupContainer}. Please delete folder and contents manually.\n";
            // An empty string means the whole set was removed.
            return fails;
        }

        #endregion

        #region util methods

        private int numSelected()
        {
            // Rebuilds bupsSelected as a side effect, so the CanExecute handlers also refresh the
            // selection that the Executed handlers use.
            bupsSelected.Clear();
            return Bups.Aggregate(0, (res, item) =>
            {
                if (!item.IsSelected) return res;
                res++;
                bupsSelected.Add(item);
                return res;
            });
        }


        private bool deleteOne(string toDelete, bool isDir = false)
        {
            // && binds tighter than ||, so a missing directory or a missing file counts as already
            // deleted and returns true.
            if (isDir && !Directory.Exists(toDelete) || !isDir && !File.Exists(toDelete)) return (true);
            var ok = true;
            try
            {
                if (isDir)
                    Directory.Delete(toDelete);
                else
                    File.Delete(toDelete);
            }
            catch (Exception)
            {
                // Any exception becomes false; the caller then adds the path to its failure text.
                ok = false;
            }

            return (ok);
        }

        private string deleteBup(BupDateTime bupDt, bool showMessages = true)
        {
            var oneBupFolder = Path.Combine(BupContainer, bupDt.FolderValue);
            var theBup = Path.Combine(oneBupFolder, OrgFileName);
            var fails = "";
            var toDelete = theBup + ".sdf";
            if (!deleteOne(toDelete)) fails += $"    File: {toDelete}\n";
            toDelete = theBup + ".slf";
            if (!deleteOne(toDelete)) fails += $"    File: {toDelete}\n";
            // The folder is deleted last and not recursively, so it stays if either file, or
            // anything else, remains inside.
            if (!deleteOne(oneBupFolder, true)) fails += $"    Folder: {oneBupFolder}\n";
            if (showMessages && !string.IsNullOrEmpty(fails))
                MessageBox.Show("Failed to delete the following items:-\n" + fails, "Deletion error", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            // Failure lines are indented so the callers can embed them in their messages; an empty
            // result means success.
            return (fails);
        }

        #endregion

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [Ralroro.ManageAutoBackups.Annotations.NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
