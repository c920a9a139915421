using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Infrastructure
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// http://social.msdn.microsoft.com/Forums/en/wpf/thread/e0fe0ea5-474c-442b-b4f4-ee715ac12e48
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields 

        /// <summary>
        /// The execute delegate is required and checked in the constructor; the canExecute
        /// predicate is optional.
        /// </summary>
        private readonly  Action<object> _execute;
        private readonly  Predicate<object> _canExecute;
 
        #endregion // Fields 

        #region Constructors 
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a new command. 
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion // Constructors 

        #region ICommand Members 

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command can always execute.
            return _canExecute == null ? true : _canExecute(parameter);
        }
 
        /// <summary>
        /// CanExecuteChanged is routed through CommandManager.RequerySuggested, so WPF requeries
        /// CanExecute when input changes or when InvalidateRequerySuggested is called. It never
        /// raises the event on its own.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
        #endregion  // ICommand Members 
    }
}
