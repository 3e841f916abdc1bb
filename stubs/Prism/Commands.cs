// Stand-in for Prism's Prism.Commands: delegate-backed ICommand with property observation.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raised at once on the calling thread, where Prism posts it to the synchronization
        /// context the command was created on.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public abstract bool CanExecute(object parameter);
        public abstract void Execute(object parameter);

        // Re-raises CanExecuteChanged whenever the named property of the expression's owner changes.
        protected void observe(LambdaExpression propertyExpression)
        {
            // Only the last member is watched, on its owner evaluated once here, where Prism
            // follows each link of a chain such as () => A.B.C.
            var member = propertyExpression.Body as MemberExpression
                         ?? throw new ArgumentException("Expected a property expression", nameof(propertyExpression));
            var owner = member.Expression == null ? null
                : Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile()();
            if (owner is INotifyPropertyChanged npc)
                npc.PropertyChanged += (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == member.Member.Name)
                        RaiseCanExecuteChanged();
                };
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            canExecute = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute() => execute();
        public bool CanExecute() => canExecute();

        public override void Execute(object parameter) => Execute();
        public override bool CanExecute(object parameter) => CanExecute();

        public DelegateCommand ObservesProperty<TP>(Expression<Func<TP>> propertyExpression)
        {
            observe(propertyExpression);
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            canExecute = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter) => execute(parameter);
        public bool CanExecute(T parameter) => canExecute(parameter);

        public override void Execute(object parameter) => Execute((T)parameter);
        public override bool CanExecute(object parameter) => CanExecute((T)parameter);

        public DelegateCommand<T> ObservesProperty<TP>(Expression<Func<TP>> propertyExpression)
        {
            observe(propertyExpression);
            return this;
        }
    }
}
