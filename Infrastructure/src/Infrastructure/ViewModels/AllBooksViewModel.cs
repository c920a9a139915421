using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels {
  /// <summary>
  /// Provides a ViewModel that can be used from any of the 'All instances'-kind of views.
  /// </summary>
  /// <remarks>
  /// This viewmodel loads the data asynchronously and therefor has different states,
  /// so the view should check the view state.
  /// </remarks>
  public class AllBooksViewModel : DataModel
  {
    private CatalogItemViewModel _selected;
    private RelayCommand _deleteSelectedCommand;    
    private ObservableCollection<CatalogItemViewModel> _catalogItems = new ObservableCollection<CatalogItemViewModel>();
		
		/// <summary>
    /// Initializes a new instance of the AllCatalogItemsViewModel class.
    /// </summary>
    public AllBooksViewModel(IEventAggregator eventAggregator)
      :base(eventAggregator)
    {
      // The state stays Fetching until the background callback has switched it on the UI thread.
      State = ModelState.Fetching;
      RefreshCatalogItems();
    }

    /// <summary>
    /// Reads all CatalogItem instances.
    /// </summary>
    public void RefreshCatalogItems()
    {
      // The fetch runs on a thread-pool thread so the constructor returns without waiting for the
      // database.
      bool queued = ThreadPool.QueueUserWorkItem(FetchCatalogItemsCallback);
      if (!queued)
      {
        // Rare, but it can happen, and we have to be prepared for it.
        State = ModelState.Invalid;
      }
    }

    /// <summary>
    /// Gets all the CatalogItems in this viewmodel.
    /// </summary>
    public ObservableCollection<CatalogItemViewModel> CatalogItems
    {
      get
      {
        return _catalogItems;
      }
      private set
      {
        if (_catalogItems != value)
        {
          _catalogItems = value;
          OnPropertyChanged("CatalogItems");
        }
      }
    }

    /// <summary>
    /// Callback that fetches all the CatalogItemss from the database.
    /// </summary>
    /// <param name="state"></param>
    /// <remarks>
    /// This method can run on many different threads at the same time. To 
    /// deal with this we have to create a new session for usage on this thread.
    /// 
    /// Next we initialize all the instances that needs to be fetched.
    /// 
    /// Lastly we update the CatalogItems collection on the main thread 
    /// and dispose of the session.
    /// </remarks>
    private void FetchCatalogItemsCallback(object state)
    {
      // Create a unit of work to use to fetch the data.
      var database = CurrentData.Current.Container.Resolve<IDatabase>(); 
      // The unit of work is not in a using block, because the dispatched delegate still enumerates
      // the books. Each path disposes it; a second Dispose does nothing.
      var unitOfWork = database.CreateUnitOfWork();
      try
      {
        // Fetch all the instaces
        IRepository<Book> accessor = new BookRepository(unitOfWork);
        var books = accessor.All;
      
        // The collection is bound to the UI, so it may only be changed on the dispatcher thread.
        // ApplicationIdle delays the update until the UI is idle. Invoke waits for it, so a
        // failure in the delegate reaches the catch below.
        Dispatcher.Invoke(
            new ThreadStart(
                delegate
                {
                  // Clear the current CatalogItems
                  CatalogItems.Clear();
                  // If the books are enumerated lazily, they are read here, which is why the unit
                  // of work must still be open.
                  foreach (var b in books)
                  {
                    CatalogItems.Add(new CatalogItemViewModel(EventAggregator, b));
                  } // foreach
                  // Close the unit of work
                  unitOfWork.Dispose();
                  State = ModelState.Active;
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
      }
      catch (Exception ex)
      {
        Log.Error("Failed to load Books", ex);
        unitOfWork.Dispose();
        // The failed state is also set on the dispatcher so that state changes stay on the UI
        // thread.
        Dispatcher.BeginInvoke(new ThreadStart(() => State = ModelState.Invalid), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
      }
    }

    /// <summary>
    /// Gets or sets the current selected instance.
    /// </summary>
    public CatalogItemViewModel Selected
    {
      get
      {
        return _selected;
      }
      set
      {
        // Only items in the list, or null, may be selected. Any other value throws.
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
		
    /// <summary>
    /// Gets a command that can be used for deleting the currently Selected instance.
    /// </summary>
    public ICommand DeleteSelectedCommand
    {
      get
      {
        if (_deleteSelectedCommand == null)
        {
          _deleteSelectedCommand = new RelayCommand(param => DeleteSelected(), param => CanDeleteSelected);
        }
        return _deleteSelectedCommand;
      }
    }

    /// <summary>
    /// Whether we'll allow for the Selected instance being deleted.
    /// </summary>
    protected bool CanDeleteSelected
    {
      get
      {
        return Selected != null;
      }
    }


    /// <summary>
    /// Deletes the Selected instance.
    /// </summary>
    private void DeleteSelected()
    {
      // The item deletes itself before it is removed from the list. Clearing the selection
      // afterwards disables the delete command again.
      Selected.DeleteCommand.Execute(null);
      _catalogItems.Remove(Selected);
      Selected = null;
    }
  }
}
