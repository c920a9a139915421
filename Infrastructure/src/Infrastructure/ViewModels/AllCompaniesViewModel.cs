/*
 * Loads every company from the data store on a thread-pool thread, then fills an observable list
 * of company view models on the thread that built this object. State starts at Fetching and
 * becomes Active on success or Invalid on failure. Loaded is raised in both cases, so handlers
 * must read State to tell the two apart. The unit of work opened for the fetch is disposed only
 * after the list is built or the failure is handled.
 */
using System.Collections.ObjectModel;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Unity;
using System;

namespace Infrastructure.ViewModels
{
    public class AllCompaniesViewModel : DataModel
    {
        public AllCompaniesViewModel() 
        {
            Initialize();
        }

        public AllCompaniesViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            // State is set before the work is queued, so it reads Fetching until a dispatched
            // delegate replaces it.
            State = ModelState.Fetching;
            RefreshCompanies();
        }

        #region Properties

        private System.Collections.ObjectModel.ObservableCollection<CompanyViewModel> _companies =
            new System.Collections.ObjectModel.ObservableCollection<CompanyViewModel>();
        public ObservableCollection<CompanyViewModel> Companies
        {
            get { return _companies; }
            set
            {
                if (_companies != value)
                {
                    _companies = value;
                    OnPropertyChanged("Companies");
                }
            }
        }

        #endregion

        private void RefreshCompanies()
        {
            // If the work item is not queued, no fetch runs, State stays Invalid and Loaded is
            // never raised.
            if (!System.Threading.ThreadPool.QueueUserWorkItem(FetchCompaniesCallback))
            {
                State = ModelState.Invalid;
            }
        }

        #region Domain

        private void FetchCompaniesCallback(object state)
        {
            var database = CurrentData.Current.Container.Resolve<DataStore.IDatabase>();
            var unitOfWork = database.CreateUnitOfWork();
            try
            {

                var companies = new CompanyRepository(unitOfWork).All;
                // Dispatcher is the one captured when this object was constructed, so the
                // collection is changed on that thread. BeginInvoke returns without waiting, so
                // the catch covers only the fetch and the posting, not the delegate.
                Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() =>
                {
                    Companies.Clear();
                    foreach (var item in companies)
                    {
                        Companies.Add(new CompanyViewModel(EventAggregator,item));
                    }
                    // The unit of work is disposed only after the view models are built, because
                    // the fetched companies may still read from it.
                    unitOfWork.Dispose();
                    State = ModelState.Active;
                    OnLoaded(this, EventArgs.Empty);
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            catch (Exception exception)
            {
                Log.Error("Failed to load Companies", exception);
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() =>
                                                                                      {
                                                                                          State = ModelState.Invalid;
                                                                                          OnLoaded(this, EventArgs.Empty);
                                                                                      }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        #endregion
    }
}
