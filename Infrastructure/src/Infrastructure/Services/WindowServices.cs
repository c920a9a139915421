/*
 * Opens a user control in a new modal window that the main window owns, with the window's title
 * and size taken from the arguments.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infrastructure.Services
{
    public class WindowServices : IWindowServices
    {
        public Window MainWindow { get; set; }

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

            // ShowDialog blocks the caller until the window closes, and content sizes below 50 are
            // raised to the 50 minimum.
            window.ShowDialog();
        }
    }
}
