/*
 * Implements the comment view as a user control around an RTF editor, passing the document text
 * and the bound catalog item through to it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Infrastructure.Controls;
using Infrastructure.Events;
using Infrastructure.ViewModels;
using System.Windows.Threading;

namespace DocumentCommentModule.Views
{
  public partial class DocumentCommentView : UserControl, IDocumentCommentView
  {
    private readonly IEventAggregator _eventAggregator;
    private Dispatcher dispatcher;
    public Dispatcher Dispatcher { get { return this.dispatcher; } }
    public DocumentCommentView(IEventAggregator eventAggregator)
    {
      InitializeComponent();
      // Captures the dispatcher of the thread that builds the view; the presenter marshals editor
      // changes through it.
      this.dispatcher = Dispatcher.CurrentDispatcher;
      _eventAggregator = eventAggregator;
    }
    public string Document
    {
      get { return CommentEditor.Document; }
      set { CommentEditor.Document = value; }
    }

    public Infrastructure.Controls.RtfEditor Editor
    {
      get { return CommentEditor;}
    }

    public CatalogItemViewModel Model
    {
      get
      {
        return this.DataContext as CatalogItemViewModel;
      }
      set
      {
        // The same item becomes the control's data context and the editor's model, so the getter
        // reads it back from DataContext.
        this.DataContext = value;
        CommentEditor.Model = value;
      }
    }
  }
}
