/*
 * Code-behind for a WPF user control that only loads its XAML-defined content and adds no
 * behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace UI.Controls.Popup
{
    public partial class BackgroundShade : UserControl
    {
        public BackgroundShade()
        {
            InitializeComponent();
        }
    }
}
