#pragma warning disable 1591

namespace UI {
    
    
    /// <summary>
    /// Options
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class Options : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        internal global::UI.Options Window;

        internal System.Windows.Controls.DockPanel LayoutRoot;

        internal System.Windows.Controls.Grid ImagesGrid;

        internal System.Windows.Controls.Label CoverPathLabel;

        internal System.Windows.Controls.TextBox CoverPathTextBox;
        
        private bool _contentLoaded;
        
        public Options() {
            this.InitializeComponent();
        }
        
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/BookCataloger;component/dialogs/options.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\dialogs\options.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Window = ((global::UI.Options)(target));
            return;
            case 2:
            this.LayoutRoot = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 3:
            this.ImagesGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.CoverPathLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 5:
            this.CoverPathTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 6:
            
            #line 78 "..\..\..\dialogs\options.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Button_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
