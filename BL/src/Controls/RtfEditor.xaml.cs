/*
 * Wraps an editing control (documentContent) and a toolBar in a user control, and exposes the
 * editor's content as plain text and the toolbar's visibility as notifying properties. The
 * editor's TextChanged event is forwarded as DocumentChanged, so setting Document raises both
 * PropertyChanged and DocumentChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BL.Controls
{
    public partial class RtfEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Spans the whole document from its start to its end; it is created once in the
        /// constructor and used both to read and to replace the text.
        /// </summary>
        public readonly TextRange DocumentRange;

        #region Events

        public event EventHandler<EventArgs> DocumentChanged;
        protected virtual void OnDocumentChanged(object sender, TextChangedEventArgs e)
        {
            if (DocumentChanged != null)
            {
                // Passes the editor as sender and hands the TextChangedEventArgs through
                // unchanged.
                DocumentChanged(sender, e);
            }
        }

        #endregion Events

        #region Construction
        public RtfEditor()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates documentContent.
            DocumentRange = new TextRange(documentContent.Document.ContentStart, documentContent.Document.ContentEnd);
            documentContent.TextChanged += OnDocumentChanged;
        }
        #endregion Construction

        #region Properties

        public String Document
        {
            // Returns plain text only; any formatting in the document is not part of the result.
            get { return DocumentRange.Text; }
            set
            {
                DocumentRange.Text = value;
                OnPropertyChanged("Document");
            }
        }

        public bool IsToolbarVisible
        {
            // IsVisible is also false while the editor itself is not shown, so this can read false
            // even when Visibility is Visible.
            get { return toolBar.IsVisible; }
            set
            {
                if (toolBar.IsVisible != value)
                {
                    if (value)
                    {
                        toolBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        toolBar.Visibility = Visibility.Collapsed;
                    }
                    OnPropertyChanged("IsToolbarVisible");
                }
            }
        }
        #endregion Properties

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion INotifyPropertyChanged
    }
}
