using ScenarioManager.Infrastructure.DialogService;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ScenarioManager.DialogService
{
  public class DialogService : Infrastructure.Interfaces.IDialogService
  {
    /// <summary>
    /// Static, so every DialogService instance shares one map; registering the same ViewModel type
    /// again replaces the earlier View type.
    /// </summary>
    static readonly Dictionary<Type, Type> registry = new Dictionary<Type, Type>();

    #region Registration

    // Registers a View type for a given ViewModel type.
    public void Register<TKey, TDlg>()
    {
      registry[typeof(TKey)] = typeof(TDlg);
    }

    // Registers a View type for a given ViewModel type.
    public void Register(Type key, Type dialog)
    {
      registry[key] = dialog;
    }

    /// <summary>
    /// Creates and assembles a View, that corresponds 
    /// to a given ViewModel
    /// </summary>
    /// <param name="vm">The given ViewModel</param>
    /// <returns>Returns either a Window or null, if a ViewModel type
    /// was not registered.</returns>
    public Window GetViewForViewModel(IDialogViewModel vm)
    {
      var viewModelType = vm.GetType();

      // Lookup is by the exact runtime type, so a subclass of a registered ViewModel type is not
      // found.
      if (!registry.ContainsKey(viewModelType))
        return null;

      // The View type needs a public parameterless constructor and must derive from Window, or
      // this throws.
      var view = (Window)Activator.CreateInstance(registry[viewModelType]);
      view.DataContext = vm;
      return view;
    }

    #endregion

    #region IDialogService Implementation

    // Raises the event of showing a dialog for a given ViewModel.
    public bool? Raise(IDialogViewModel viewModel)
    {
      var viewModelType = viewModel.GetType();

      if (!registry.ContainsKey(viewModelType))
        return null;

      var view = (Window)Activator.CreateInstance(registry[viewModelType]);
      view.DataContext = viewModel;
      view.Owner = Application.Current.MainWindow;
      view.ShowDialog();
      // The ViewModel's own DialogResult as it stood when the modal dialog closed.
      return viewModel.DialogResult;
    }

    #endregion // IDialogService Implementation
  }
}
