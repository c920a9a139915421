/*
 * Shows an exception's message and stack trace in a dialog, with a collapsible details pane and
 * buttons that copy to the clipboard. Setting Exception rebuilds the text and enables the details
 * toggle only when the value is non-null. Continue and Terminate both close the window and record
 * the choice in CanContinue, which the caller reads after the dialog closes. If the window is
 * closed any other way, CanContinue stays false.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace UI.Dialogs {
    /// <summary>
    ///     Interaction logic for ExceptionDialog.xaml
    /// </summary>
    public partial class ExceptionDialog {
        public ExceptionDialog() {
            InitializeComponent();
            // Details start hidden, and ToggleButton_Checked reveals them.
            ExceptionDetails.Visibility = Visibility.Collapsed;
        }

        private Exception _exception;
        public Exception Exception {
            get { return this._exception; }
            set {
                this._exception = value;
                this.GenerateExceptionText(this._exception);
                this.ShowDetails.IsEnabled = (this._exception != null);
            }
        }

        /// <summary>
        /// A null exception clears the text, so the details pane shows nothing.
        /// </summary>
        private void GenerateExceptionText(Exception exception) {
            if(exception == null) {
                this.ExceptionText.Text = string.Empty;
                return;
            }
            var s = new StringBuilder();
            s.AppendFormat("Message: {0}\n", exception.Message);
            s.AppendFormat("Stacktrace:\n{0}\n", exception.StackTrace);
            this.ExceptionText.Text = s.ToString();
        }

        private bool _canContinue;
        public bool CanContinue {
            get { return this._canContinue; }
        }

        private void ToggleButton_Checked(object sender, RoutedEventArgs e) {
            // IsChecked is nullable, so a null state counts as unchecked and collapses the pane.
            if(this.ShowDetails.IsChecked.GetValueOrDefault()) {
                this.ExceptionDetails.Visibility = Visibility.Visible;
            } else {
                this.ExceptionDetails.Visibility = Visibility.Collapsed;
            }
        }

        private void Continue_Click(object sender, RoutedEventArgs e) {
            this._canContinue = true;
            this.Close();
        }

        private void Terminate_Click(object sender, RoutedEventArgs e) {
            this._canContinue = false;
            this.Close();
        }

        private void CopyExceptionDetails_Click(object sender, RoutedEventArgs e) {
            // Copies the formatted message plus stack trace, not just the message.
            Clipboard.SetText(this.ExceptionText.Text);
        }

        private void CopyExceptionMessage_Click(object sender, RoutedEventArgs e) {
            Clipboard.SetText(this._exception.Message);
        }
    }
}
