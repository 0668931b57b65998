// Stand-in for TS.MvvmLight (the maker's MVVM library): the commands that the view models bind.
using System;
using System.Windows.Input;

namespace TS.MvvmLight.Command
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        protected abstract bool CanExecute(object parameter);

        protected abstract void Execute(object parameter);

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod = null, Func<bool> canExecuteMethod = null)
        {
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        private bool _isEnabled = true;

        /// <summary>
        /// Whether the command is on; an off command can't execute
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                RaiseCanExecuteChanged();
            }
        }

        public void Execute()
        {
            _executeMethod?.Invoke();
        }

        public bool CanExecute()
        {
            return IsEnabled && (_canExecuteMethod == null || _canExecuteMethod());
        }

        protected override bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        protected override void Execute(object parameter)
        {
            Execute();
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;
        private readonly Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod = null, Func<T, bool> canExecuteMethod = null)
        {
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        public void Execute(T parameter)
        {
            _executeMethod?.Invoke(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return _canExecuteMethod == null || _canExecuteMethod(parameter);
        }

        protected override bool CanExecute(object parameter)
        {
            return CanExecute(parameter is T value ? value : default);
        }

        protected override void Execute(object parameter)
        {
            Execute(parameter is T value ? value : default);
        }
    }
}
