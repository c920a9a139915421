#pragma warning disable 1591

using System.Windows;
using Infrastructure.Managers;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace UI {
    
    
    /// <summary>
    /// Options
    /// </summary>
    public partial class Options : Window {

        public Options() {
            this.InitializeComponent();
            ShowCoverFolder();
        }

        /// <summary>
        /// With no folder chosen and no bookshelf open there is no cover folder yet, and the box
        /// stays empty.
        /// </summary>
        private void ShowCoverFolder() {
            if (!string.IsNullOrEmpty(Settings.Default.CoverFolder) || !string.IsNullOrEmpty(CurrentData.Current.BookshelfPath)) {
                CoverPathTextBox.Text = new CoverManager().CoverFolder;
            }
        }

        /// <summary>
        /// The chosen folder receives the covers added from now on and is kept for the next start.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            var dialog = new CommonOpenFileDialog { Title = "Cover folder", IsFolderPicker = true, InitialDirectory = CoverPathTextBox.Text };
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok) {
                Settings.Default.CoverFolder = dialog.FileName;
                Settings.Default.Save();
                ShowCoverFolder();
            }
        }
    }
}

#pragma warning restore 1591
