/*
 * Dialog view model with change notification and a nullable result.
 */
using System.ComponentModel;

namespace ScenarioManager.Infrastructure.DialogService
{
  public interface IDialogViewModel:INotifyPropertyChanged
  {
    bool? DialogResult { get; }
  }
}
