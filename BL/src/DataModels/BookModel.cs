using System;
using System.Collections.ObjectModel;
using System.Threading;
using DataStore.Domain;

namespace BL.DataModels {
    /// <summary>
    /// Provides an implementation of a DataModel that is based on the
    /// Book example.
    /// </summary>
    public class BookModel : DataModel {
        private DataStore.Domain.IBookRepository repository; // places to get data from
        private System.Collections.ObjectModel.ReadOnlyObservableCollection<DataStore.Domain.Book> books; // conneciton to views

		/// <summary>
        /// Initializes a new instance of the BookModel based off of
        /// a specified repository. 
        /// </summary>
        public BookModel(IBookRepository bookRepository) {
            this.repository = bookRepository;
            // State is Fetching before the first queue so views never see the model as idle before
            // any data arrives.
            this.State = ModelState.Fetching;
            this.RefreshBooks();
        }

        /// <summary>
        /// Refreshes the book collection by querying the data
        /// source.
        /// </summary>
        public void RefreshBooks() {
            
            // QueueUserWorkItem returns false when the work cannot be queued, and no fetch will
            // then run, so the model is marked Invalid.
            if (!ThreadPool.QueueUserWorkItem(FetchBooksCallback)) {
                this.State = ModelState.Invalid;
            }
        }

        /// <summary>
        /// Gets the collection of books managed by the model.
        /// </summary>
        public ReadOnlyObservableCollection<Book> Books {
            get {
                return this.books;
            }
            private set {
                // Raises Books only when a different collection is assigned.
                if (this.books != value) {
                    this.books = value;
                    this.OnPropertyChanged("Books");
                }
            }
        }

        /// <summary>
        /// Callback for the worker thread to actually do the
        /// fetching.
        /// </summary>
        private void FetchBooksCallback(object state) {
            try {
                ObservableCollection<Book> fetched = new ObservableCollection<Book>(this.repository.All);
                // Only the fetched list is built on the worker thread; Books and State are set
                // through the dispatcher so views bound to them are notified on the dispatcher's
                // thread.
                this.Dispatcher.BeginInvoke(new ThreadStart(delegate () {
                    this.Books = new ReadOnlyObservableCollection<Book>(fetched);
                    this.State = ModelState.Active;
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            } catch (Exception) {
                this.Dispatcher.BeginInvoke(new ThreadStart(delegate() {
                    this.State = ModelState.Invalid;
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
