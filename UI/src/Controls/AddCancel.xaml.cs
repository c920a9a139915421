using System.Windows;
using System.Windows.Controls;

namespace UI.Controls
{
    /// <summary>
    /// An Add and a Cancel button. The owner may give AddButton a Command; the events tell it which
    /// button was pressed.
    /// </summary>
    public partial class AddCancel : UserControl
    {
        public event RoutedEventHandler AddClicked;
        public event RoutedEventHandler CancelClicked;

        public AddCancel()
        {
            InitializeComponent();
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            if (AddClicked != null)
                AddClicked(this, e);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (CancelClicked != null)
                CancelClicked(this, e);
        }
    }
}
