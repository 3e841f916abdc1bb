// Stand-in for WindowsAPICodePack-Shell's CommonOpenFileDialog, a Windows shell dialog:
// a plain replacement that shows the Windows Forms folder dialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog
    {
        public string Title { get; set; }
        public bool IsFolderPicker { get; set; }
        public bool AddToMostRecentlyUsedList { get; set; }
        public bool AllowNonFileSystemItems { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool EnsurePathExists { get; set; }
        public bool EnsureReadOnly { get; set; }
        public bool EnsureValidNames { get; set; }
        public bool Multiselect { get; set; }
        public bool ShowPlacesList { get; set; }
        public string FileName { get; private set; }

        // Its one caller picks a folder (IsFolderPicker).
        public CommonFileDialogResult ShowDialog()
        {
            // This stub ignores every option but Title and always picks a folder; the real dialog
            // picks files unless IsFolderPicker is set.
            using (var fbd = new FolderBrowserDialog { Description = Title, ShowNewFolderButton = true })
            {
                if (fbd.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = fbd.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
