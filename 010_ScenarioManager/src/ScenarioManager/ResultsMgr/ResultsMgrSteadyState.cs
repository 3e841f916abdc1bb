/*
 * A steady-state results manager that keeps the dialog service and data manager it was given and
 * uses them to open a comparison dialog for the current scenario set.
 */
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.ViewModels;

namespace ScenarioManager.ResultsMgr
{
  public class ResultsMgrSteadyState : ResultsMgrBase
  {
    protected readonly IDialogService DlgSvc;
    protected readonly IDataManager DataMgr;

    // Constructor
    public ResultsMgrSteadyState( IDialogService ds, IDataManager dm)
    { // Constructor
      this.DlgSvc = ds;
      this.DataMgr = dm;
    } // Constructor

    public override bool ShowCompareResults()
    {
      var svm = new SteadyStateResultsViewModel(this.DlgSvc, this.DataMgr) { ScenarioSet = this._ScenarioSet };
      // The dialog result is ignored, so the method returns true even when no view is registered
      // and Raise returns null.
      this.DlgSvc.Raise(svm) ;
      return true;
    }
  }
} // Namespace
