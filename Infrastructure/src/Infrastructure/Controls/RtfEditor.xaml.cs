/*
 * A WPF editor control that exposes the text of its flow document as the Document string and
 * forwards text edits as DocumentChanged. Its save button copies that text into Model.Comment and
 * then runs Model.SaveCommand, so Model must be assigned before the button is clicked. The
 * DocumentRange field is rebuilt on each read or write of Document. Property notifications are
 * raised only for Document and IsToolbarVisible.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using Infrastructure.ViewModels;

namespace Infrastructure.Controls
{
    /// <summary>
    /// Interaction logic for RtfEditor.xaml
    /// </summary>
    public partial class RtfEditor : INotifyPropertyChanged
    {
        /// <summary>
        /// Forwards the inner editor's TextChanged with its original sender, so handlers receive
        /// the editor element rather than this control.
        /// </summary>
        protected virtual void OnDocumentChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (DocumentChanged != null)
            {
                DocumentChanged(sender, e);
            }
        }
        public event EventHandler<EventArgs> DocumentChanged;

        CatalogItemViewModel _model;
        public CatalogItemViewModel Model { get { return _model; } set { _model = value; } }
        /// <summary>
        /// Passes straight through to the SaveComment element's Visibility and raises no change
        /// notification.
        /// </summary>
        public System.Windows.Visibility IsSaveVisible { get { return SaveComment.Visibility; } set { SaveComment.Visibility = value; } }

        /// <summary>
        /// Public field that is replaced on every Document read and write so that it spans the
        /// whole current content. A range obtained earlier keeps the instance it had.
        /// </summary>
        public TextRange DocumentRange;        

        public RtfEditor()
        {
            InitializeComponent();

            this.DocumentRange = new TextRange(this.documentContent.Document.ContentStart, this.documentContent.Document.ContentEnd);
            documentContent.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnDocumentChanged);
        }
        public string Document
        {
            get
            {
                // Only plain text is returned, so any formatting in the editor is not carried
                // through this property.
                this.DocumentRange = new TextRange(this.documentContent.Document.ContentStart, this.documentContent.Document.ContentEnd);
                return DocumentRange.Text;
            }

            set
            {
                // Clearing the blocks first makes the new text replace the whole document instead
                // of being merged into the old content.
                this.documentContent.Document.Blocks.Clear();
                this.DocumentRange = new TextRange(this.documentContent.Document.ContentStart, this.documentContent.Document.ContentEnd);
                this.DocumentRange.Text = value;
                // Raised on every assignment, even when the text is unchanged.
                OnPropertyChanged("Document");
            }
        }


        /// <summary>
        /// Reads IsVisible, which is also false while the control itself is hidden; the setter
        /// compares the toolbar's own Visibility, so it works before the control is shown.
        /// </summary>
        public bool IsToolbarVisible
        {
            get
            {
                return this.toolBar.IsVisible;
            }
            set
            {
                if ((this.toolBar.Visibility == System.Windows.Visibility.Visible) != value)
                {
                    // False collapses the toolbar, so it also gives up its layout space.
                    if (!value)
                        this.toolBar.Visibility = System.Windows.Visibility.Collapsed;
                    else
                    {
                        if (value == true)
                            this.toolBar.Visibility = System.Windows.Visibility.Visible;

                    }
                    OnPropertyChanged("IsToolbarVisible");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Stores the plain text as the comment before executing the command with a null parameter.
        /// Throws if Model is null.
        /// </summary>
        private void SaveCommentButton_Click(object sender, RoutedEventArgs e)
        {
            Model.Comment = Document;
            Model.SaveCommand.Execute(null);
        }
    }
}
