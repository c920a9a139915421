/*
 * Keeps the document list view in step with the open bookshelf and with document events from the
 * event aggregator. A bookshelf change builds a new AllCatalogItemsViewModel on the view's
 * dispatcher and waits for its Loaded event before handing its items to the view. A null bookshelf
 * empties the view instead. Save, delete and update events then edit that same model's collection
 * in place, which the view already shows, so they rely on a bookshelf having been loaded first.
 */
using System;
using System.Windows.Threading;
using Infrastructure.Events;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace DocumentListModule.Views
{
    public class DocumentListPresenter : IDocumentListPresenter
    {
        private readonly IEventAggregator _eventAggregator;
        public IDocumentListView View { get; set; }
 
        public DocumentListPresenter() {}
        public DocumentListPresenter(IUnityContainer container, IEventAggregator eventAggregator, IDocumentListView view)
            : this()
        {
            _container = container;
            _eventAggregator = eventAggregator;
            View = view;
            
            // Passing true keeps a strong reference to each handler, so these subscriptions are
            // not dropped as weak references.
            _eventAggregator.GetEvent<BookshelfChangedEvenet>().Subscribe(BookshelfChangedEventHandler, true);
            _eventAggregator.GetEvent<DocumentDeletedEvent>().Subscribe(DocumentDeletedEventHandler, true);
            _eventAggregator.GetEvent<DocumentSavedEvent>().Subscribe(DocumentSavedEventHandler, true);
            _eventAggregator.GetEvent<DocumentUpdatedEvent>().Subscribe(DocumentUpdatedEventHandler, true);
        }

        private AllCatalogItemsViewModel _allCatalogItemsViewModel;
        private IUnityContainer _container;

        private void DocumentUpdatedEventHandler(CatalogItemViewModel item)
        {
            // Replaces the first item whose Id matches, so the view's row refreshes; an event with
            // no matching Id changes nothing.
            for (int i = 0; i < _allCatalogItemsViewModel.CatalogItems.Count; i++)
            {
                if (_allCatalogItemsViewModel.CatalogItems[i].Id == item.Id)
                {
                    _allCatalogItemsViewModel.CatalogItems[i] = item;
                    return;
                }
            }
        }

        private void DocumentSavedEventHandler(CatalogItemViewModel item)
        {
            _allCatalogItemsViewModel.CatalogItems.Add(item);
        }

        private void DocumentDeletedEventHandler(CatalogItemViewModel item)
        {
            _allCatalogItemsViewModel.CatalogItems.Remove(item);
        }

        private void BookshelfChangedEventHandler(Bookshelf bookshelf)
        {
            if (bookshelf == null)
                ClearDocumentList();
            else
                View.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
                {
                    // The Loaded subscription is what later pushes this model's items into the
                    // view.
                    _allCatalogItemsViewModel = new AllCatalogItemsViewModel();
                    _allCatalogItemsViewModel.Loaded += AllCatalogItemsViewModelOnLoaded;
                });
        }

        private void ClearDocumentList()
        {
            View.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
            {
                // A bookshelf still loading must not fill the list once it is closed.
                if (_allCatalogItemsViewModel != null)
                    _allCatalogItemsViewModel.Loaded -= AllCatalogItemsViewModelOnLoaded;
                View.Model = null;                
            });
        }

        private void AllCatalogItemsViewModelOnLoaded(object sender, System.EventArgs args)
        {
            AssignCatalogItems();
        }

        private void AssignCatalogItems()
        {
            // Posts the assignment to the dispatcher the view captured when it was built.
            View.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
            {
                View.Model = _allCatalogItemsViewModel.CatalogItems;               
            });
        }
    }
}
