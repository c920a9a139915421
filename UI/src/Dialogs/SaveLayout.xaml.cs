/*
 * A window whose only behavior here is loading its XAML-defined content.
 */
namespace UI.Dialogs {
    public partial class SaveLayout : System.Windows.Window {
        public SaveLayout() {
            this.InitializeComponent();
        }
    }
}
