/*
 * Keeps a reference to the main window and shows a user control modally, in a new window that the
 * main window owns and that takes the control's width and height.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace BL.Services
{
    public class WindowServices : IWindowServices
    {
        private Window _mainWindow;

        public Window MainWindow
        {
            get
            {
                return _mainWindow;
            }
            set
            {
                _mainWindow = value;
            }
        }

        public void ShowDialogWindow(string title, UserControl content)
        {

            var window = new Window
                     {
                         Title = title,
                         MinHeight = 50,
                         MinWidth = 50,
                         Owner = MainWindow,
                         Content = content,
                         Width = content.Width,
                         Height = content.Height

                     };

            // ShowDialog blocks the caller until the dialog closes; if MainWindow was never set,
            // Owner is null and the dialog has no owner.
            window.ShowDialog();
        }
    }
}
