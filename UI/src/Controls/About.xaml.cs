/*
 * Code-behind for a WPF window that only loads its XAML-defined content and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Infrastructure;
using Infrastructure.ViewModels;

namespace UI.Controls
{
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
