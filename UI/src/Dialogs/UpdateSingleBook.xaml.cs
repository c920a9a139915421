using System.Windows;

namespace UI.Dialogs
{
    /// <summary>
    /// Looks a book up on the web service; OK closes with true once a found book is selected.
    /// </summary>
    public partial class UpdateSingleBook : Window
    {
        public UpdateSingleBook()
        {
            InitializeComponent();
        }

        private void OkCancel_OkClicked(object sender, RoutedEventArgs e)
        {
            if (UpdateControl.Selected != null)
            {
                DialogResult = true;
            }
        }

        private void OkCancel_CancelClicked(object sender, RoutedEventArgs e)
        {
            UpdateControl.CancelSearch();
            DialogResult = false;
        }
    }
}
