/*
 * Keeps the comment view in step with two published events: a document selection loads the chosen
 * item and its comment text into the view, and a bookshelf change enables the editor only while a
 * bookshelf exists.
 */
using System;
using Unity;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows.Threading;
using Infrastructure.Events;

namespace DocumentCommentModule.Views
{
  public class DocumentCommentPresenter : IDocumentCommentPresenter
  {
    IUnityContainer _container;

    private readonly IEventAggregator _eventAggregator;

    private IDocumentCommentView view;
    public IDocumentCommentView View { get { return this.view; } set { this.view = value; } }
    public DocumentCommentPresenter(IUnityContainer container, IEventAggregator eventAggregator, IDocumentCommentView view)
    {
      _container = container;
      _eventAggregator = eventAggregator;
      this.View = view;
      // Passing true keeps strong references to these handlers, so the aggregator keeps the
      // presenter alive and the subscriptions do not lapse.
      _eventAggregator.GetEvent<DocumentSelectedEvent>().Subscribe(DocumentSelectedEventHandler, true);
      _eventAggregator.GetEvent<BookshelfChangedEvenet>().Subscribe(BookshelfChangedEvenetHandler, true);
    }

    private void BookshelfChangedEvenetHandler(Bookshelf bookshelf)
    {
      // The enable flag is set through the view's dispatcher so the change runs on that thread; a
      // null bookshelf disables the editor.
      this.View.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<Bookshelf>((bs) =>
      {
        this.View.Editor.IsEnabled = (bs != null);
      }), bookshelf);
    }

    private void DocumentSelectedEventHandler(CatalogItemViewModel catalogItemVM)
    {
      if (catalogItemVM != null)
      {
        this.View.Model = catalogItemVM;
        // A null or empty comment is written as an empty string, so the editor never receives
        // null.
        if (!string.IsNullOrEmpty(catalogItemVM.Comment))
        {
          this.View.Document = catalogItemVM.Comment;
        }
        else
        {
          this.View.Document = string.Empty;
        }
      }
      else
      {
        // A null selection clears both the bound item and the editor text, so no comment from the
        // previous item stays visible.
        this.View.Model = null;
        this.View.Document = string.Empty;
      }
    }
  }
}
