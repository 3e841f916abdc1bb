/*
 * Extends the steady-state results dialog with a command that opens result graphs in a viewer. The
 * command is enabled only when a scenario set is assigned and the results manager holds at least
 * one result file.
 */
using Prism.Commands;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.ResultsMgr;
using System.ComponentModel;

namespace ScenarioManager.ViewModels
{
    public class TransientResultsViewModel : SteadyStateResultsViewModel, IDialogViewModel, INotifyPropertyChanged
    {
        #region Fields

        private readonly ResultsMgrTransient resMgr;

        #endregion Fields

        #region Constructors

        public TransientResultsViewModel(IDialogService ds, IDataManager dm, ResultsMgrTransient rm)
            : base(ds, dm)
        {
            resMgr = rm;
            // The can-execute delegate reads ResFilesExist each time WPF queries it, so the
            // command's enabled state follows the results manager's file count.
            CompareInGraphViewerCmd = new DelegateCommand(() => rm.ShowGraphResults(), () => { return ResFilesExist.Value; });
        }

        #endregion Constructors

        #region Public properties

        public InvertableBool ResFilesExist
        {
            // False with no scenario set, even if the results manager already holds files.
            get { return ScenarioSet != null && resMgr.ResFiles.Count > 0; }
        }

        public DelegateCommand CompareInGraphViewerCmd { get; private set; }
        #endregion Public properties
    }
}
