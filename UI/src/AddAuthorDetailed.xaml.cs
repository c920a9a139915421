using System.Windows;
using System.Windows.Controls;

namespace UI {
    /// <summary>
    /// Interaction logic for AddAuthorDetailed.xaml
    /// </summary>
    public partial class AddAuthorDetailed : UserControl {
        /// <summary>
        /// Loads the XAML layout, an empty DockPanel named LayoutRoot.
        /// </summary>
        public AddAuthorDetailed() {
            InitializeComponent();
        }
    }
}
