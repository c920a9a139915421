using System.Windows;
using System.Windows.Controls;

namespace Infrastructure.Services
{
    /// <summary>
    /// Description:
    /// Provides some popular services for the <see cref="Window"/> class.
    /// </summary>
    public interface IWindowServices
    {
        /// <summary>
        /// Assigns (and returns) the window instance that should be treated as the 
        /// application's main window (i.e. the window that all "ShowDialogWindow" requests
        /// should be owned by)
        /// </summary>
        Window MainWindow { get; set; }

        /// <summary>
        /// Shows the content UserControl instance in a Window.
        /// <param name="title">The title for the new Window.</param>
        /// <param name="content">The UserControl to be displayed inside the Window.</param>
        /// </summary>
        void ShowDialogWindow(string title, UserControl content);
    }
}
