/*
 * Loads every company into an observable collection of company view models, with the database work
 * done off the UI thread. Construction sets the state to Fetching and queues a thread-pool fetch.
 * The callback reads all companies through a repository, then on the dispatcher refills the
 * collection, disposes the unit of work and marks the model Active before raising Loaded. On
 * failure the state becomes Invalid and Loaded still fires, so listeners are told about both
 * outcomes.
 */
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
  public class AllCompaniesViewModel : DataModel {

    /// <summary>Holds the internal value of the property <see cref="Companies"/>.
    /// </summary>
    private ObservableCollection<CompanyViewModel> _companies = new ObservableCollection<CompanyViewModel>();


    public AllCompaniesViewModel() {
      Initialize();
    }

    public AllCompaniesViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator) {
      Initialize();
    }

    private void Initialize() {
      State = ModelState.Fetching;
      RefreshCompanies();
    }


    public ObservableCollection<CompanyViewModel> Companies {
      get {
        return _companies;
      }
      set {
        if (_companies != value) {
          _companies = value;
          OnPropertyChanged("Companies");
        }
      }
    }

    private void RefreshCompanies() {
			// A false return means nothing was queued, so the model goes Invalid at once and
			// Loaded is not raised.
			if (!ThreadPool.QueueUserWorkItem(FetchCompaniesCallback))
      {
        State = ModelState.Invalid;
      }
    }

    private void FetchCompaniesCallback(object state)
    {
			// The database comes from the shared static container, so Current.Container must be
			// set before any instance is constructed.
			var db = CurrentData.Current.Container.Resolve<IDatabase>();
			var unitOfWork = db.CreateUnitOfWork();
			try 
			{
				var repository = new CompanyRepository(unitOfWork);
				var companies = repository.All;

				#region Inject the results on the Dispatcher
				// The unit of work stays open until the delegate has walked companies, so disposal
				// must stay after the loop. Invoke waits for the delegate, so a failure in it reaches
				// the catch below.
				Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate
				{
					// Clearing first means the collection's contents are replaced, not appended
					// to.
					Companies.Clear();
					foreach (var author in companies)
					{
						Companies.Add(new CompanyViewModel(EventAggregator, author));
					}
					unitOfWork.Dispose();
					State = ModelState.Active;
					OnLoaded(this, EventArgs.Empty);
				});
				#endregion
			}
			catch (Exception)
			{
				unitOfWork.Dispose();
				Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate
				{
					State = ModelState.Invalid;
					OnLoaded(this, EventArgs.Empty);
				});
			}
    }
  }
}
