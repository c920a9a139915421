using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using BL.CurrentData;
using BL.DataModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace BL.ViewModels
{
  /// <summary>
  /// Loads every country on a thread-pool thread and fills Countries on the dispatcher; State goes
  /// Fetching, then Active or Invalid.
  /// </summary>
  public class AllCountriesViewModel : DataModel
	{
    /// <summary> This holds the internal value of the property <see cref="Countries" />.
		/// </summary>
    private ObservableCollection<CountryViewModel> _countries = new ObservableCollection<CountryViewModel>();

    public AllCountriesViewModel() {
      Initialize();
    }

    public AllCountriesViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator) {
      Initialize();
    }

    private void Initialize() {
      State = ModelState.Fetching;
      RefreshCategories();
    }

    private void RefreshCategories() {
			// QueueUserWorkItem returning false means the fetch will never run, so the model is
			// marked Invalid rather than left in Fetching.
			if (!ThreadPool.QueueUserWorkItem(FetchCountriesCallback))
      {
        State = ModelState.Invalid;
      }
    }

    public ObservableCollection<CountryViewModel> Countries {
      get {
        return _countries;
      }
      set {
        if (_countries != value) {
          _countries = value;
          OnPropertyChanged("Countries");
        }
      }
    }
    /// <summary>
    /// Runs on a thread-pool thread, so Countries must not be touched here; only the dispatcher
    /// delegate changes it.
    /// </summary>
    private void FetchCountriesCallback(object state)
    {
			var db = CurrentData.Current.Container.Resolve<IDatabase>();
			var unitOfWork = db.CreateUnitOfWork();
			var repository = new CountryRepository(unitOfWork);
			try
			{
				var countries = repository.All;

				#region Inject the results on the Dispatcher
				// The unit of work is disposed inside the delegate because the items in countries
				// are enumerated there. Invoke waits for the delegate, so a failure in it reaches the
				// catch below.
				Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate
				{
					Countries.Clear();
					foreach (var country in countries)
					{
						Countries.Add(new CountryViewModel(EventAggregator, country));
					}
					unitOfWork.Dispose();
					State = ModelState.Active;
					OnLoaded(this, EventArgs.Empty);
				});
				#endregion
			}
			catch (Exception)
			{
				// A failure while enumerating on the dispatcher lands here too.
				unitOfWork.Dispose();
				Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate
				{
					// Loaded is raised on failure too, so listeners waiting for the load always
					// hear back, with State telling success from failure.
					State = ModelState.Invalid;
					OnLoaded(this, EventArgs.Empty);
				});
			}
    }

  }
  
}
