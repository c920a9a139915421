/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DataStore.Domain;

namespace UI
{
    public partial class AddAuthor : UserControl
    {
        public AddAuthor()
        {
            InitializeComponent();
        }
    }
}
