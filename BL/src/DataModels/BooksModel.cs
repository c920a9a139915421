/*
 * Loads catalog items from a repository on a thread-pool thread and publishes them as view models
 * in an observable collection, handing the update back through the model's dispatcher. The
 * constructor sets State to Fetching and starts the first load, and RefreshBooks queues another.
 * On success the collection is refilled and State becomes Active. If the fetch throws, or the work
 * item cannot be queued, State becomes Invalid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BL.ViewModels;
using DataStore.Domain;
using DataStore.Repositories;

namespace BL.DataModels
{
    /// <summary>
    /// Data models handling the fetching and state of our list
    /// of Books
    /// </summary>
    public class BooksModel : DataModel
    {
        private readonly ICatalogItemRepository _repository;
        private ObservableCollection<CatalogItemViewModel> _books = new ObservableCollection<CatalogItemViewModel>();
        
        public BooksModel()
        {
            _repository = new CatalogItemRepository(CurrentData.Current.BookshelfPath);
            State = ModelState.Fetching;
            RefreshBooks();
        }

        public void RefreshBooks()
        {
            if(!ThreadPool.QueueUserWorkItem(FetchBooksCallback))
            {
                // update model state
                State = ModelState.Invalid;
            }
        }

        /// <summary>
        /// A collection of all the books
        /// </summary>
        public ObservableCollection<CatalogItemViewModel> CatalogItems
        {
            get { return _books; }
            private set
            {
                // PropertyChanged is raised only when a different collection reference is
                // assigned.
                if (_books != value)
                {
                    _books = value;
                    OnPropertyChanged("CatalogItems");
                }
            }
        }
        private void FetchBooksCallback(object state)
        {
            try
            {
                // The repository read runs on the pool thread, so only the finished collection is
                // handed to the dispatcher.
                ICollection<CatalogItem> books = _repository.All;
                // The collection is changed inside the dispatcher callback rather than on the pool
                // thread. ApplicationIdle priority defers it until higher-priority dispatcher work
                // has run.
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new ThreadStart(delegate
                {
                    // Clearing and refilling the existing instance makes a refresh replace the
                    // earlier items instead of appending to them, and keeps the object that
                    // bindings already hold.
                    CatalogItems.Clear();
                    foreach (CatalogItem catalogItem in books)
                    {
                        CatalogItems.Add(new CatalogItemViewModel(catalogItem));
                    }

                    // update model state
                    State = ModelState.Active;
                }));
            }
            catch (Exception)
            {
                // Exceptions from the fetch surface only as the Invalid state, which is also set
                // through the dispatcher.
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new ThreadStart(delegate
                {
                    // update model state
                    State = ModelState.Invalid;
                }));
            }
        }
    }
}
