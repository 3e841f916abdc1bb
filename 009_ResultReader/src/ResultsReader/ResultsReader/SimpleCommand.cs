/*
 * ICommand built from delegates: Execute calls the given action and CanExecute the given
 * predicate, with a null predicate meaning always enabled. CanExecuteChanged hooks WPF's
 * CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own.
 */
using System;
using System.Windows.Input;

namespace ResultReader.DTO
{
    public class SimpleCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public SimpleCommand( string name, Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;

            this.DisplayName = name;
        }

        /// <summary>
        /// Set only from the constructor's name argument.
        /// </summary>
        public String DisplayName { get; private set; }

        public bool CanExecute(object parameter)
        {
            return (canExecute == null || canExecute(parameter));
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
