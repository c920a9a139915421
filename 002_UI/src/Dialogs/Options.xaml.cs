#pragma warning disable 1591

namespace UI {
    
    
    /// <summary>
    /// Options
    /// </summary>
    public partial class Options : System.Windows.Window {

        public Options() {
            this.InitializeComponent();
        }
        
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
        }
    }
}

#pragma warning restore 1591
