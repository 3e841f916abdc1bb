/*
 * Base for results managers. It holds the scenario set whose results are compared and a
 * results-available flag, and raises change notification for both. Derived classes supply
 * ShowCompareResults and may override MartialResultsFiles, which here does nothing and reports
 * success.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ScenarioManager.Annotations;
using ScenarioManager.Infrastructure.Interfaces;

namespace ScenarioManager.ResultsMgr
{
  public abstract class ResultsMgrBase : IResultsMgr, INotifyPropertyChanged
  {
    protected IScenarioSet _ScenarioSet;
    public IScenarioSet ScenarioSet 
    { 
      get => this._ScenarioSet; 
      set
      {
        if (this._ScenarioSet != value)
        {
          this._ScenarioSet = value;
          this.onPropertyChanged();
        }
      }
    }
    protected bool? _ResultsAvailable;

    public virtual bool MartialResultsFiles()
    {
      return true;
    }

    public abstract bool ShowCompareResults();

    /// <summary>
    /// An unset backing value reads as false. Assigning false to it still raises PropertyChanged,
    /// because null differs from false.
    /// </summary>
    public virtual bool ResultsAvailable { get => this._ResultsAvailable ?? false; 
      set
      {
        if (this._ResultsAvailable != value)
        {
          this._ResultsAvailable = value;
          this.onPropertyChanged();
        }
      }
    }
    
    #region Implementation of INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void onPropertyChanged([CallerMemberName] string propertyName = null)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  }
}
