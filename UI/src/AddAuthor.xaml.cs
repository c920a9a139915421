using System.Windows;
using System.Windows.Controls;
using BL;

namespace UI
{
    /// <summary>
    /// Interaction logic for AddAuthor.xaml
    /// </summary>
    public partial class AddAuthor : UserControl
    {

        public AddAuthor()
        {
            // Builds the control from AddAuthor.xaml; the markup holds an empty grid, so nothing
            // else is set up here.
            InitializeComponent();
        }
    }
}
