/*
 * Builds and runs the settings panel for the auto-backup root. It loads two integer settings from
 * a text file in that root, shows each one as a grid row with a digit-only box bound two-way to a
 * dependency property, and writes them back on request or when the application exits. The
 * constructor needs MainWindow.AutoBackupRoot to be set already, because it derives the file path
 * from it and reads the file straight away. Two static dirty flags are set from the properties'
 * validation callbacks and cleared after loading or saving. These flags decide whether saving is
 * offered and whether the trim command is enabled. Negative values stand for empty or unparseable
 * input and block saving.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Media;

namespace Ralroro.ManageAutoBackups
{
    /// <summary>
    /// Interaction logic for SettingsControl.xaml
    /// </summary>
    public partial class SettingsControl
    {
        #region generalDefinitions

        /// <summary>
        /// The fifth argument is a validate-value callback, not a change callback: it runs whenever
        /// a value is set, accepts every value, and marks both the maximum and the general settings
        /// as changed.
        /// </summary>
        public static readonly DependencyProperty SettingMaxBupsPerModelProperty = DependencyProperty.Register(
            "SettingMaxBupsPerModel", typeof(int), typeof(SettingsControl), new PropertyMetadata(default(int)),
            maxBupsSettingPropertyChanged);

        /// <summary>
        /// Uses the same pattern as above, but sets only the general changed flag.
        /// </summary>
        public static readonly DependencyProperty SettingMinIntervalProperty = DependencyProperty.Register(
            "SettingMinInterval", typeof(int), typeof(SettingsControl), new PropertyMetadata(default(int)),
            settingPropertyChanged);

        public SettingsControl()
        {
            InitializeComponent();
            DataContext = this;
            // The styles are fetched before setupSettingsGrid runs, because the cells it creates
            // use them.
            txtBlkStyle = (Style) FindResource("SettingRowStyleTxtBlk");
            txtBoxStyle = (Style) FindResource("SettingRowStyleTxtBox");
            // This path is static, so all instances share it and each new instance rewrites it.
            SettingsFileFp = Path.Combine(MainWindow.AutoBackupRoot, SettingsFileName);
            setupSettingsGrid();
            // Subscribes to application exit so that unsaved edits can still be offered for
            // saving.
            Application.Current.Exit += appExiting;
        }

        public MainWindow TheMainWindow { get; set; }

        /// <summary>
        /// A maximum of 0 matches BupSubject.TrimBackupSet, which deletes a whole set, container
        /// folder included, when its limit is 0.
        /// </summary>
        public string TrimAllBupSetsToMaxNoCmdTooltip { get; } = "BEWARE: This will reduce the number of backups for ALL models to,\n" +
                                                                  "at most, the value of the max. backups per model setting.\n" +
                                                                  "If that is set to 0, then ALL backups of ALL models will be deleted.";

        public string SaveSettingsCmdTooltip { get; } = "Save the settings to the configuration file.";

        public int SettingMaxBupsPerModel
        {
            get => (int) GetValue(SettingMaxBupsPerModelProperty);
            set => SetValue(SettingMaxBupsPerModelProperty, value);
        }

        public int SettingMinInterval
        {
            get => (int) GetValue(SettingMinIntervalProperty);
            set => SetValue(SettingMinIntervalProperty, value);
        }

        #endregion

        #region runtime code

        private void readSettingsFile()
        {
            // When there is no file, the defaults are applied and written out at once, so a file
            // exists from then on.
            if (!File.Exists(SettingsFileFp))
            {
                SettingMaxBupsPerModel = DefaultSettingMaxBupsPerModel;
                SettingMinInterval = DefaultSettingMinInterval;
                doSaveSettings();
                return;
            }

            using (var reader = new StreamReader(SettingsFileFp))
            {
                var currentLine = "";
                // The first pass sees the empty starting string and only reads a line. Each later
                // pass handles the line read before it, trimmed of surrounding whitespace. Blank
                // lines and lines starting with # are skipped.
                do
                {
                    if (!string.IsNullOrEmpty(currentLine) && (!currentLine.StartsWith("#")))
                    {
                        // Splits on any run of whitespace or '=' characters, so "BupsPerSdfFile =
                        // 7" and "BupsPerSdfFile 7" both give ["BupsPerSdfFile", "7"]; any extra
                        // tokens are ignored.
                        var tokenParts = Regex.Split(currentLine, @"[\s=]+", RegexOptions.IgnoreCase);
                        if ((tokenParts.Length >= 2))
                        {
                            // Token names must match exactly. Unknown names are ignored, and a
                            // later line for the same token overrides an earlier one.
                            switch (tokenParts[0])
                            {
                                case SettingMaxBupsPerModelToken:
                                    SettingMaxBupsPerModel = getValOrDefault(tokenParts[1], DefaultSettingMaxBupsPerModel);
                                    break;
                                case SettingMinIntervalToken:
                                    SettingMinInterval = getValOrDefault(tokenParts[1], DefaultSettingMinInterval);
                                    break;
                            }
                        }
                    }
                    currentLine = reader.ReadLine()?.Trim();
                } while (currentLine != null);
            }

            // Setting the properties above fired the validation callbacks, so the flags are
            // cleared here to mark the loaded values as unchanged.
            settingsChanged = false;
            maxBupsChanged = false;
        }

        private int getValOrDefault(string valStr, int dflt)
        {
            // A value such as "abc" returns dflt, while "-3" parses and is returned as -3, which
            // ValidateForSave later rejects.
            if (!int.TryParse(valStr, out var result)) result = dflt;
            return result;
        }
        
        /// <summary>
        /// Asks only when the settings are dirty; answering No discards the edits without saving.
        /// </summary>
        private void appExiting(object sender, ExitEventArgs e)
        {
            if (settingsChanged) // get confirmation and if true save settings before exiting
            {
                var saveSettings =
                    MessageBox.Show("Settings have been changed.\nDo you want to save them before exiting?",
                        "Save settings?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (saveSettings == MessageBoxResult.Yes)
                {
                    if (ValidateForSave(out var errMsg))
                        doSaveSettings();
                    else
                    {
                        var resp = MessageBox.Show($"Cannot save settings because:-\n{errMsg}\n\n" +
                                                   "Yes to save settings using default values where necessary.\nNo to leave the settings as they were at last saved.\n",
                            "Cannot save settings", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        // No leaves the file as it was last saved. Yes replaces each negative
                        // setting with its default and then saves.
                        if (resp != MessageBoxResult.Yes) return;
                        if (SettingMaxBupsPerModel < 0) SettingMaxBupsPerModel = DefaultSettingMaxBupsPerModel;
                        if (SettingMinInterval < 0) SettingMinInterval = DefaultSettingMinInterval;
                        doSaveSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Collects one message for each negative setting. An empty message means the values are
        /// valid, so 0 is allowed for both settings.
        /// </summary>
        public bool ValidateForSave(out string errMsg)
        {
            errMsg = "";
            if (SettingMaxBupsPerModel < 0)
                errMsg += $"{SettingMaxBupsPerModelToken} must have a value greater than zero or equal to 0.\n";
            if (SettingMinInterval < 0)
                errMsg += $"{SettingMinIntervalToken} must have a value greater than zero or equal to 0.\n";
            return (string.IsNullOrEmpty(errMsg));
        }

        /// <summary>
        /// Shows the same prompt as on exit, but does not replace invalid values. It returns false
        /// when the user wants to save and validation fails. It returns true when nothing changed,
        /// when the user declined, or after a save.
        /// </summary>
        public bool SaveIfNeededAndOk()
        {
            if (settingsChanged) // get confirmation and if true save settings before exiting
            {
                var saveSettings =
                    MessageBox.Show("Settings have been changed.\nDo you want to save them before exiting?",
                        "Save settings?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (saveSettings == MessageBoxResult.Yes)
                {
                    if (!ValidateForSave(out var errMsg))
                    {
                        MessageBox.Show($"Cannot save settings because:-\n{errMsg}\nPlease correct before trying to save again.",
                            "Cannot save settings", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return (false);
                    }

                    doSaveSettings();
                }
            }

            return (true);
        }

        #endregion

        #region command handling

        public void SaveSettingsCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // On failure, e.Handled stays false and the flags stay set, so the command remains
            // enabled.
            if (!ValidateForSave(out var errMsg))
            {
                MessageBox.Show($"Cannot save settings because:-\n{errMsg}\nPlease correct before trying to save again.",
                    "Cannot save settings", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            doSaveSettings();
            e.Handled = true;
            // doSaveSettings already clears settingsChanged; clearing maxBupsChanged here enables
            // the trim command again.
            settingsChanged = false;
            maxBupsChanged = false;
        }

        /// <summary>
        /// The save command is enabled only while there are unsaved edits.
        /// </summary>
        public void SaveSettingsCmdCanExecute(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = settingsChanged;

        private void TrimAllBupSetsToMaxNoCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The trim itself is done by the main window through TheMainWindow, which must be
            // assigned before this command runs.
            TheMainWindow.TrimAllBupSetsToMaxNo();
            e.Handled = true;
        }

        /// <summary>
        /// The command is disabled once the maximum has been edited, and stays disabled until the
        /// save command succeeds or the file is read again.
        /// </summary>
        private void TrimAllBupSetsToMaxNoCmdCanExecute(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = !maxBupsChanged;

        #endregion

        #region file access

        public static string SettingsFileFp { get; private set; } = "";

        private void doSaveSettings()
        {
            // Passing false overwrites the whole file. Each setting is written as "token value"
            // followed by a blank line, which readSettingsFile parses back and skips.
            using (var writer = new StreamWriter(SettingsFileFp, false))
            {
                writer.WriteLine("# Maxmimum number of backups per sdf file to keep.");
                writer.WriteLine($"{SettingMaxBupsPerModelToken} {SettingMaxBupsPerModel}\n");
                writer.WriteLine(
                    "# Minimum time (in seconds) to have elapsed since the last backup, before making new backup.");
                writer.WriteLine($"{SettingMinIntervalToken} {SettingMinInterval}\n");
            }

            // Only settingsChanged is cleared here; maxBupsChanged keeps its value.
            settingsChanged = false;
        }

        #endregion

        #region control settings

        public const string SettingMaxBupsPerModelToken = "BupsPerSdfFile";
        public const int DefaultSettingMaxBupsPerModel = 5;

        public const string SettingMinIntervalToken = "MinimumSecondsBetweenBups";
        public const int DefaultSettingMinInterval = 600;

        public const string SettingsFileName = "auto_bup_cfg.txt";

        /// <summary>
        /// These flags are static so the static dependency-property callbacks can set them, and
        /// every instance shares them.
        /// </summary>
        public static bool settingsChanged = false;
        public static bool maxBupsChanged = false;

        private readonly Style txtBlkStyle;
        private readonly Style txtBoxStyle;

        // ReSharper disable InconsistentNaming
        private static readonly Regex regexNumbersOnly = new Regex("^[0-9]+$");
        // ReSharper restore InconsistentNaming
        private static readonly Thickness marginZero = new Thickness(0);
        private static readonly Thickness marginFive = new Thickness(5);

        /// <summary>
        /// Registered as a validation callback but used for its side effect; it accepts every
        /// value.
        /// </summary>
        private static bool settingPropertyChanged(object value)
        {
            settingsChanged = true;
            return (true);
        }

        private static bool maxBupsSettingPropertyChanged(object value)
        {
            maxBupsChanged = true;
            return (settingPropertyChanged(value));
        }

        private static bool numbersOnly(string text) => regexNumbersOnly.IsMatch(text);

        private void PreviewTextInputNumberHandler(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the typed text, so only digits reach the box.
            e.Handled = !numbersOnly(e.Text);
        }

        private void PastingNumberHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Cancels any paste of non-text data, and any paste of text containing a non-digit.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                if (!numbersOnly((string) e.DataObject.GetData(typeof(string))))
                    e.CancelCommand();
            }
            else
            {
                e.CancelCommand();
            }
        }
        private void setupSettingsGrid()
        {
            // The settings are loaded first; row indices start at 1 and go up by one for each
            // setting.
            readSettingsFile();
            var row = 1;
            createSettingGridRow(row++, SettingMaxBupsPerModelToken, "Maximum number of backups to keep for a specific sdf/slf pair (model)",
                SettingMaxBupsPerModelProperty);
            createSettingGridRow(row, SettingMinIntervalToken, "Minimum time in seconds between backups", SettingMinIntervalProperty);
        }

        private void createSettingGridRow(int row, string name, string desc, object ppParam)
        {
            // Each row has a fixed height of 30 and three cells: the token name, an editable value
            // bound to ppParam (a DependencyProperty used as the binding path), and the
            // description.
            SettingsGrid.RowDefinitions.Add(new RowDefinition {Height = new GridLength(30)});
            SettingsGrid.Children.Add(createTxtCell(row, 0, name));
            SettingsGrid.Children.Add(createTxtCell(row, 1, "", new PropertyPath(ppParam)));
            SettingsGrid.Children.Add(createTxtCell(row, 2, desc));
        }

        private UIElement createTxtCell(int row, int col, string txt = "", PropertyPath pp = null)
        {
            UIElement me;
            // With no path the cell is a read-only label; with a path it is a text box bound
            // two-way to this control.
            if (pp == null)
            {
                me = new TextBlock
                {
                    Margin = marginFive,
                    Style = txtBlkStyle,
                    Text = txt
                };
            }
            else
            {
                me = new TextBox
                {
                    Margin = marginFive,
                    Style = txtBoxStyle
                };
                // UpdateSourceTrigger.PropertyChanged pushes each keystroke through
                // StringToIntCvt, so clearing the box sets the property to -1 and marks the
                // settings as changed.
                var b = new Binding
                {
                    Path = pp,
                    Source = this,
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Converter = new StringToIntCvt()
                };
                ((TextBox) me).SetBinding(TextBox.TextProperty, b);
            }

            // Only column 0 draws a left edge and no cell draws a top edge, so neighbouring cells
            // share single lines instead of doubled ones.
            var bThk = col == 0 ? new Thickness(1, 0, 1, 1) : new Thickness(0, 0, 1, 1);
            var bdr = new Border
            {
                BorderBrush = Brushes.Black,
                BorderThickness = bThk,
                Margin = marginZero,
                Child = me
            };
            // Row and column are set on the border, because the border, not the inner control, is
            // the grid child.
            Grid.SetRow(bdr, row);
            Grid.SetColumn(bdr, col);
            return bdr;
        }
        #endregion
    }
}
