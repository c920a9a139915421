/*
 * Installs application-wide crash handling, starts the bootstrapper, and logs shutdown. Exceptions
 * from any thread and from the dispatcher are both logged as fatal through the container's log4net
 * logger and then shown in an exception dialog. For dispatcher exceptions the dialog's CanContinue
 * decides whether the application keeps running or the process ends with exit code -1.
 */
using System;
using System.Windows;
using ExceptionDialog=UI.Dialogs.ExceptionDialog;
using Infrastructure;

namespace UI
{
    /// <summary>
    /// This code-behind class is useful for handling application-scope events and optionally defining properties
    /// or methods that can be accessed through the current Application instance via the static Application.Current property.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Both handlers are attached before the bootstrapper runs, so failures during
            // bootstrapping are caught as well.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            DispatcherUnhandledException += AppDispatcherUnhandledException;
            var bootstrapper = new Bootstrapper();
            bootstrapper.Run();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            var logger = CurrentData.Current.Container.Resolve<log4net.ILog>();
            if (logger.IsInfoEnabled)
            {
                logger.Info("Application closed");
            }
            base.OnExit(e);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so a thrown non-Exception leaves ex null.
            var ex = e.ExceptionObject as Exception;
            LogFatalException(ex);

            // The exception may come from a worker thread; the dialog is shown on the UI thread.
            Current.Dispatcher.Invoke(() => ShowExceptionDialog(ex));
        }

        private static void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            LogFatalException(e.Exception);
            var dialog = ShowExceptionDialog(e.Exception);

            // Marking the exception handled keeps the dispatcher running; otherwise the process
            // ends at once with exit code -1.
            if (dialog.CanContinue)
            {
                e.Handled = true;
            }
            else
            {
                Environment.Exit(-1);
            }
        }

        private static ExceptionDialog ShowExceptionDialog(Exception ex)
        {
            var dialog = new ExceptionDialog();

            // WPF makes the first window created the MainWindow, so before any other window exists
            // the dialog would otherwise be asked to own itself.
            if (Current.MainWindow != dialog && Current.MainWindow.Visibility == Visibility.Visible)
            {
                dialog.Owner = Current.MainWindow;
            }

            dialog.Exception = ex;

            dialog.ShowDialog();

            return dialog;
        }

        private static void LogFatalException(Exception ex)
        {
            // Logging failures are swallowed so that a broken container or logger cannot replace
            // the exception being reported.
            try
            {
                var logger = CurrentData.Current.Container.Resolve<log4net.ILog>();
                if (logger.IsFatalEnabled)
                {
                    logger.Fatal(string.Format("Unhandled exception: {0}", ex.Message), ex);
                }
            }
            catch
            {
            }
        }
    }
}
