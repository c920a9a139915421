using System.Windows;
using System.Windows.Controls;

namespace UI.Controls
{
    /// <summary>
    /// An OK and a Cancel button. The owner may give OkButton a Command; the events tell it which
    /// button was pressed.
    /// </summary>
    public partial class OkCancel : UserControl
    {
        public event RoutedEventHandler OkClicked;
        public event RoutedEventHandler CancelClicked;

        public OkCancel()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (OkClicked != null)
                OkClicked(this, e);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (CancelClicked != null)
                CancelClicked(this, e);
        }
    }
}
