using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using BL.CurrentData;
using BL.DataModels;
using BL.ViewModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace BL.ViewModels
{
  /// <summary>
  /// Loads books on a thread-pool thread and shows them as catalog items; Selected must always be
  /// null or a member of CatalogItems.
  /// </summary>
  public class AllCatalogItemsViewModel : DataModel {
    /// <summary>Holds the internal value of the property <see cref="Selected"/>.
    /// </summary>
    private CatalogItemViewModel _selected;

    private RelayCommand _deleteSelectedCommand;

    private ObservableCollection<CatalogItemViewModel> _catalogItems =new ObservableCollection<CatalogItemViewModel>();

    public AllCatalogItemsViewModel() {
      Initialize();
    }

    public AllCatalogItemsViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator) {
      Initialize();
    }
    
    /// <summary>
    /// The unitOfWork argument is not used; each fetch creates its own.
    /// </summary>
    public AllCatalogItemsViewModel(IEventAggregator eventAggregator, UnitOfWork unitOfWork)
      : base(eventAggregator) {
      Initialize();
    }

    private void Initialize() {
      State = ModelState.Fetching;
      RefreshCatalogItems();
    }

    public void RefreshCatalogItems() {
			if (!ThreadPool.QueueUserWorkItem(FetchCatalogItemsCallback))
			{
				State = ModelState.Invalid;
			}
		}

    public ObservableCollection<CatalogItemViewModel> CatalogItems {
      get {
        return _catalogItems;
      }
      private set {
				if (_catalogItems != value)
				{
					_catalogItems = value;
					OnPropertyChanged("CatalogItems");
				}
      }
    }

    /// <summary>
    /// Both repositories share one unit of work, which is disposed on the dispatcher after the
    /// books have been wrapped.
    /// </summary>
    private void FetchCatalogItemsCallback(object state)
    {
			var db = CurrentData.Current.Container.Resolve<IDatabase>();
			var unitOfWork = db.CreateUnitOfWork();
			try
			{
				//use repositories to fetch data in a thread.
				IRepository<CatalogItem> repository = new CatalogItemRepository(unitOfWork);
				// Only books are added to CatalogItems; the catalogItems result is read but not
				// shown.
				IRepository<Book> bookRepository = new BookRepository(unitOfWork);

				var catalogItems = repository.All;
				var books = bookRepository.All;

				//inject the results on the dispatcher
				Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
				{
					//CatalogItems.Clear() works like BindingList.Clear(), so existing viewmodels that might still be referenced
					//elsewhere in the program will be dead for those references, unless equality is implemented as an alternative.
					CatalogItems.Clear();

					//wrap each book in the results to a bookviewmodel.
					foreach (var book in books)
					{
						// Every entry is a BookViewModel, so GetSelected<BookViewModel> fits any
						// selection.
						CatalogItems.Add(new BookViewModel(EventAggregator, book));
					}
					unitOfWork.Dispose();
					State = ModelState.Active;
					OnLoaded(this, EventArgs.Empty);
					// Raised on purpose even though the collection instance has not changed, so
					// bindings to the property read it again.
					OnPropertyChanged("CatalogItems");
				});
			}
			catch (Exception)
			{
				unitOfWork.Dispose();
				// Unlike the success path, the failure path does not raise Loaded.
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
				{
					State = ModelState.Invalid;
				});
			}
    }

    /// <summary> 
    /// Currently selected CatalogItem viewModel.
    /// </summary>
    /// <value>Exposes the viewmodel from the collection that has a value set to true property.</value>
    /// <exception cref="ArgumentException">Value must be a valid viewmodel in the collection.</exception>
    public CatalogItemViewModel Selected {
      get {
        return _selected;
      }
      set {
        // Null is allowed so that the selection can be cleared.
        if (_catalogItems.Contains(value) ||value == null) {
          _selected = value;
          OnPropertyChanged("Selected");
        } else {
          throw new ArgumentException("Non-existing viewmodel selected.");
        }
      }
    }

    public T GetSelected<T>()
    {
      // A plain cast, so T may be the item's own type or any type it derives from.
      return (T)(object)Selected;
    }

    public ICommand DeleteSelectedCommand
    {
      get
      {
        // Created on first read and reused after; it can execute only while something is selected.
        _deleteSelectedCommand = _deleteSelectedCommand ?? new RelayCommand((param) => DeleteSelected(), (param) => CanDeleteSelected);
        return _deleteSelectedCommand;
      }
    }

    protected bool CanDeleteSelected {
      get {
        return Selected != null;
      }
    }

    /// <summary>
    /// Order matters: the item is deleted first, then removed from the list, and only then is
    /// Selected cleared; clearing it first would leave nothing to delete or remove.
    /// </summary>
    private void DeleteSelected()
    {
      Selected.DeleteCommand.Execute(null);
      _catalogItems.Remove(Selected);
      Selected = null;
    }
  }
}
