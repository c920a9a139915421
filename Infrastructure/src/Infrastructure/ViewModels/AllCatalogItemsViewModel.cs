/*
 * Loads every book through a book repository on a thread-pool thread, then fills an observable
 * list of catalog item view models on the dispatcher thread. Progress is tracked through the
 * inherited State: Fetching while queued, Active after filling, and Invalid on failure. Each
 * constructor starts a load at once, and RefreshCatalogItems repeats it. The list also carries a
 * selection that must be null or one of its members. A delete command deletes the selected item
 * through that item's own command, then drops it from the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Input;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using System.Collections.ObjectModel;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Threading;

namespace Infrastructure.ViewModels
{
    public class AllCatalogItemsViewModel : DataModel
    {
        private CatalogItemViewModel _selected;
        private RelayCommand _deleteSelectedCommand;
        private ObservableCollection<CatalogItemViewModel> _catalogItems = 
            new ObservableCollection<CatalogItemViewModel>();

        #region Constructors

        public AllCatalogItemsViewModel()
            : base()
        {
            Initialize();
        }

        public AllCatalogItemsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Initialize();
        }

        public AllCatalogItemsViewModel(IEventAggregator eventAggregator, UnitOfWork unitOfWork)
            : base(eventAggregator)
        {
           Initialize();
        }

        private void Initialize()
        {
            // Fetching is set before queuing, so bindings see a loading state before the worker
            // has run.
            State = ModelState.Fetching;
            RefreshCatalogItems();
        }

        public void RefreshCatalogItems()
        {
            // QueueUserWorkItem returns false when the work cannot be queued; the state then goes
            // straight to Invalid and no fetch happens.
            if (!ThreadPool.QueueUserWorkItem(
                   new WaitCallback(FetchCatalogItemsCallback)))
            {
                State = ModelState.Invalid;
            }

        }
        #endregion

        #region Public members

        public ObservableCollection<CatalogItemViewModel> CatalogItems
        {
            get { return _catalogItems; }
            private set
            {
                // Notification fires only when a different collection instance is assigned;
                // changes to the contents are reported by the observable collection itself.
                if (_catalogItems != value)
                {
                    _catalogItems = value;
                    OnPropertyChanged("CatalogItems");
                }
            }
        }


        #endregion

        #region CatalogItem DAO methods

        /// <summary>
        /// Runs on a thread-pool thread. The unit of work made here is disposed either at the end
        /// of the dispatcher delegate or in the catch block.
        /// </summary>
        private void FetchCatalogItemsCallback(object state)
        {
            // Fetch the items
            UnitOfWork unitOfWork = 
                CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork();
            
            try
            {
                var bookRepository = new BookRepository(unitOfWork);
                IEnumerable<Book> books = bookRepository.All;

                // Invoke blocks this worker until the delegate has run on the dispatcher thread.
                // The observable collection is therefore only touched there, and an exception
                // inside the delegate reaches the catch below.
                Dispatcher.Invoke(
                    new ThreadStart(delegate
                    {
                        CatalogItems.Clear();

                        // The books are enumerated here, inside the delegate, which is why the
                        // unit of work is disposed only after this loop.
                        foreach (CatalogItem item in books)
                        {
                            CatalogItems.Add(new BookViewModel(EventAggregator, item as Book));
                        }

                        unitOfWork.Dispose();

                        State = ModelState.Active;

                        OnLoaded(this, EventArgs.Empty);
                        OnPropertyChanged("CatalogItems");
                    })
                );
            }
            catch (Exception ex)
            {
                // A failure in the UI delegate also arrives here through Invoke; disposing the unit
                // of work a second time does nothing.
                Log.Error("Failed to load CatalogItems", ex);
                unitOfWork.Dispose();
                // BeginInvoke queues the state change without waiting, so the worker thread
                // finishes right after logging and disposing.
                Dispatcher.BeginInvoke(
                    new ThreadStart(delegate
                    {
                        State = ModelState.Invalid;
                    })
                );
            }
        }

        #endregion

        public CatalogItemViewModel Selected
        {
            get { return _selected; }
            set
            {
                // Null clears the selection. Any other value must already be in the list, as
                // judged by the collection's Contains, or the setter throws.
                if (_catalogItems.Contains(value) || value == null)
                {
                    _selected = value;
                    OnPropertyChanged("Selected");
                }
                else
                {
                    throw new ArgumentException("Non-existing viewmodel selected.");
                }
            }
        }

        public T GetSelected<T>()
        {
            // A plain cast, so T may be the item's own type or any type it derives from.
            return (T)(object)Selected;
        }

        #region Commands

        public ICommand DeleteSelectedCommand
        {
            get
            {
                // Built on first read and reused afterwards. Its can-execute check is
                // CanDeleteSelected, so the command is disabled while nothing is selected.
                if (_deleteSelectedCommand == null)
                    _deleteSelectedCommand = new RelayCommand(
                        param => DeleteSelected(),
                        param => CanDeleteSelected);

                return _deleteSelectedCommand;
            }
        }

        protected bool CanDeleteSelected
        {
            get { return Selected != null; }
        }

        private void DeleteSelected()
        {
            // The item's own delete command runs first; if it throws, the item stays both in the
            // list and selected.
            Selected.DeleteCommand.Execute(null);
            
            // Remove it from the list
            _catalogItems.Remove(Selected);
            // The setter always accepts null, so clearing the selection after the item has left
            // the list does not throw.
            Selected = null;
        }

        #endregion  
    }

}
