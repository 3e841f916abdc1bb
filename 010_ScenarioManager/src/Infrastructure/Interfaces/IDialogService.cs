/*
 * Registers dialog types against keys, finds a view model's window, and shows dialogs returning
 * nullable results.
 */
using ScenarioManager.Infrastructure.DialogService;
using System;
using System.Windows;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface IDialogService
  {
    void Register(Type key, Type dialog);
    void Register<TKey, TDlg>();

    Window GetViewForViewModel(IDialogViewModel vm);

    bool? Raise(IDialogViewModel viewModel);
  }
}
