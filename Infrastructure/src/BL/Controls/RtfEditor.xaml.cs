/*
 * Hosts the documentContent editor with a toolbar and a save button, and exposes the editor's
 * whole content as plain text through Document. DocumentRange is built once in the constructor
 * over the full document, and Document reads and writes through it. Editor text changes are passed
 * on as DocumentChanged. PropertyChanged fires only from the Document and IsToolbarVisible
 * setters.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using BL.ViewModels;

namespace BL.Controls
{
    /// <summary>
    /// Interaction logic for RtfEditor.xaml
    /// </summary>
    public partial class RtfEditor : UserControl, INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Spans the editor document from ContentStart to ContentEnd. It can only be built after
        /// InitializeComponent, which is what assigns documentContent.
        /// </summary>
        public readonly TextRange DocumentRange;

        #endregion

        #region Event Handlers

        public event EventHandler<EventArgs> DocumentChanged;

        /// <summary>
        /// Passes on the editor's own sender and TextChangedEventArgs, so handlers receive the
        /// inner editor as sender, not this RtfEditor.
        /// </summary>
        protected virtual void OnDocumentChanged(object sender, TextChangedEventArgs e)
        {
            if (DocumentChanged != null)
            {
                DocumentChanged(sender, e);
            }
        }

        #endregion

        #region Constructors

        public RtfEditor()
        {
            InitializeComponent();

            DocumentRange =
                new TextRange(
                    this.documentContent.Document.ContentStart, 
                    this.documentContent.Document.ContentEnd);

            this.documentContent.TextChanged += OnDocumentChanged;
        }

        #endregion

	    public CatalogItemViewModel Model { get; set; }

	    #region Public Properties

        /// <summary>
        /// The getter returns plain text only, so formatting is not carried. The setter replaces
        /// the whole content with the given text.
        /// </summary>
        public string Document
        {
            get { return DocumentRange.Text; }
            set
            {
                DocumentRange.Text = value;
                OnPropertyChanged("Document");
            }
        }

        public bool IsToolbarVisible
        {
            // IsVisible is also false while the toolbar is not shown for other reasons, such as
            // the control not being loaded yet. The setter compares against it, so the comparison
            // can differ from the Visibility value being changed.
            get { return this.toolBar.IsVisible; }
            set
            {
                if (this.toolBar.IsVisible != value)
                {
                    if (value == false)
                        this.toolBar.Visibility = Visibility.Collapsed;
                    else if (value == true)
                        this.toolBar.Visibility = Visibility.Visible;

                    OnPropertyChanged("IsToolbarVisible");
                }
            }
        }

        public Visibility IsSaveVisible
        {
            get { return SaveComment.Visibility; }
            set { SaveComment.Visibility = value; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Model must be set before the button is clicked. The comment receives the plain text read
        /// through Document, and only then does SaveCommand run.
        /// </summary>
        private void SaveCommentButton_Click(object sender, RoutedEventArgs e)
        {
            Model.Comment = Document;
            Model.SaveCommand.Execute(null);
        }

        #endregion
    }
}
