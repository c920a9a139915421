/*
 * Fetches books on a thread-pool thread and exposes them as a bindable list of catalog item view
 * models, with a checked selection and a delete command. Construction marks the model Fetching and
 * queues the fetch. The worker opens a unit of work, reads the repositories, then hands over to
 * the dispatcher to rebuild the list, dispose the unit of work, set Active and raise OnLoaded.
 * Selected may only be null or an item already in the list, and deleting runs the item's own
 * delete command before removing it.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using BL.DataModels;
using DataStore;
using DataStore.Repositories;

namespace BL.ViewModels
{
    public class AllCatalogItemsViewModel : DataModel
    {
        private CatalogItemViewModel _selected;

        private ObservableCollection<CatalogItemViewModel> _catalogItems = new ObservableCollection<CatalogItemViewModel>();

        public AllCatalogItemsViewModel()
        {
            Initialize();
        }

        public AllCatalogItemsViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Initialize();
        }

        public AllCatalogItemsViewModel(IEventAggregator eventAggregator, UnitOfWork unitOfWork) : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            // State stays Fetching until the queued callback reports Active or Invalid; a false
            // return from QueueUserWorkItem is the only failure seen synchronously.
            State = ModelState.Fetching;
            RefreshCatalogItems();
        }

        public void RefreshCatalogItems()
        {
            // Public, so each call queues another fetch; every completed fetch clears and refills
            // the same collection.
            if (!ThreadPool.QueueUserWorkItem(FetchCatalogItemsCallback))
            {
                State = ModelState.Invalid;
            }
        }

        public ObservableCollection<CatalogItemViewModel> CatalogItems
        {
            get { return _catalogItems; }
            private set
            {
                if (_catalogItems != value)
                {
                    _catalogItems = value;
                    OnPropertyChanged("CatalogItems");
                }
            }
        }

        private void FetchCatalogItemsCallback(object state)
        {
            // Resolved from the shared static container on the worker, so Current.Container must
            // be set before the queued callback runs.
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                var catalogItems = new CatalogItemRepository(unitOfWork);
                var books = new BookRepository(unitOfWork);

                // Both All results are read on the worker while the unit of work is open; only
                // tmpBooks feeds the collection.
                var tmpCatalogItems = catalogItems.All;
                var tmpBooks = books.All;
                
                // Invoke blocks this worker until the dispatcher has run the delegate, because the
                // bound ObservableCollection must be changed on the UI thread; an exception thrown
                // inside the delegate comes back here and reaches the catch.
                Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        CatalogItems.Clear();
                        foreach (var book in tmpBooks)
                        {
                            CatalogItems.Add(new BookViewModel(EventAggregator, book));
                        }

                        // Disposed only after the books are wrapped, so the view models are built
                        // while the unit of work is still open.
                        unitOfWork.Dispose();
                        State = ModelState.Active;
                        OnLoaded(this, EventArgs.Empty);
                        // Raised even though the collection instance is unchanged, so bindings
                        // re-read the property.
                        OnPropertyChanged("CatalogItems");
                    }));
            }
            catch (Exception)
            {
                unitOfWork.Dispose();
                // Failure is posted asynchronously, and unlike success, no OnLoaded is raised.
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    State = ModelState.Invalid;
                }));
            }
        }

        public CatalogItemViewModel Selected
        {
            get { return _selected; }
            set
            {
                // Null clears the selection; any other value must already be in the list, so an
                // item removed from it can no longer be selected.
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
            // A plain cast, so T may be the item's own type or any type it derives from; a null
            // selection gives null.
            return (T)(object)Selected;
        }

        #region DeleteSelected Command & Stuff

        private RelayCommand _deleteSelectedCommand;

        public ICommand DeleteSelectedCommand
        {
            get
            {
                if (_deleteSelectedCommand == null)
                {
                    // Created on first read and reused on every later read.
                    _deleteSelectedCommand = new RelayCommand(
                        param => DeleteSelected(),
                        param => CanDeleteSelected);
                }
                return _deleteSelectedCommand;
            }
        }

        protected bool CanDeleteSelected
        {
            get { return Selected != null; }
        }

        private void DeleteSelected()
        {
            // Order matters: the item deletes itself while Selected still points at it, then
            // leaves the list, and Selected is cleared last, which passes the setter's check
            // because null is allowed.
            Selected.DeleteCommand.Execute(null);
            _catalogItems.Remove(Selected);
            Selected = null;
        }

        #endregion

    }
}
