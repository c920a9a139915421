/*
 * Options dialog window; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace UI
{
    public partial class Options : Window
    {
        public Options()
        {
            InitializeComponent();
        }
    }
}
