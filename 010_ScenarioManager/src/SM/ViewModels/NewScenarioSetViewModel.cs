/*
 * Backs the dialog that starts a new scenario set from a model file, collecting a set name, a
 * model path and a description. Browsing for a model fills the path and derives the set name from
 * it, and the path setter flags whether the file exists. DialogResult starts as null; OK and
 * Cancel set it to true or false before closing the window, and the closing command turns a
 * still-null result into false so closing by other means counts as cancel.
 */
using Prism.Commands;
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using System.Windows;

namespace ScenarioManager.ViewModels
{
    public class NewScenarioSetViewModel : BindableBase, IDialogViewModel
    {
        public DelegateCommand<Window> OkCmd { get; private set; }
        public DelegateCommand<Window> CancelCmd { get; private set; }
        public DelegateCommand<Window> WindowClosingCmd { get; private set; }
        public DelegateCommand BrowseForModel { get; private set; }
        public string WindowTitle { get; } = "New Scenario Set";

        #region FIELDS
        /// <summary>
        /// Placeholder text shown until a model is browsed, which replaces it with the model's file
        /// name.
        /// </summary>
        private string _ScenarioSetName = "Will default to model name if available";
        private string _MasterModelPath = "";
        private bool _SelectedModelExists = false;
        private string _DescriptionText = "";
        private bool? _DialogResult = false;
        #endregion FIELDS

        #region CONSTRUCTORS
        public NewScenarioSetViewModel()
        {
            // Overrides the field's initial false so the closing command can tell that neither OK
            // nor Cancel ran.
            DialogResult = null;

            OkCmd = new DelegateCommand<Window>(w =>
            {
                DialogResult = true;
                CloseDialog(w);
            },
            w => { return true; });

            CancelCmd = new DelegateCommand<Window>(w =>
            {
                DialogResult = false;
                CloseDialog(w);
            },
            w => { return true; });

            WindowClosingCmd = new DelegateCommand<Window>(w =>
            {
                // OK and Cancel have already set a value, so this only changes the null left when
                // the window is closed another way.
                DialogResult = DialogResult ?? false;
            },
            w => { return true; });


            BrowseForModel = new DelegateCommand(() =>
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "PIPENET files (*.sdf)|*.sdf|All files (*.*)|*.*";
                bool? result = dlg.ShowDialog();
                if(result != true)
                {
                    return;
                }

                MasterModelPath = dlg.FileName;
                // Drops folder and extension, e.g. a chosen plant.sdf gives the set name "plant".
                ScenarioSetName = System.IO.Path.GetFileNameWithoutExtension(MasterModelPath);
            },
            () => { return true; });
        }
        #endregion CONSTRUCTORS

        private void CloseDialog(Window window)
        {
            window.Close();
        }

        #region PROPERTIES
        public string ScenarioSetName
        {
            get { return _ScenarioSetName; }
            set { SetProperty(ref _ScenarioSetName, value); }
        }

        public string MasterModelPath
        {
            get { return _MasterModelPath; }
            set
            {
                // Existence is checked on the incoming value before it is stored; an empty or
                // missing path sets SelectedModelExists to false.
                SelectedModelExists = System.IO.File.Exists(value);
                SetProperty(ref _MasterModelPath, value);
            }
        }

        

        public bool SelectedModelExists

        {
            get { return _SelectedModelExists; }
            set { SetProperty(ref _SelectedModelExists, value); }
        }

        public string DescriptionText
        {
            get { return _DescriptionText; }
            set { SetProperty(ref _DescriptionText, value); }
        }
        #endregion PROPERTIES

        #region Implementation of IDialogResult

        public bool? DialogResult
        {
            get { return _DialogResult; }
            set { SetProperty(ref _DialogResult, value); }
        }
        #endregion Implementation of IDialogResult
    }


}
