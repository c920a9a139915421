/*
 * Fetches the companies returned by CompanyRepository.All on a thread-pool thread and exposes them
 * as a bindable collection of CompanyViewModel wrappers. Construction sets Fetching and queues the
 * fetch. The worker then posts to the dispatcher at ApplicationIdle priority to refill the
 * collection, dispose the unit of work, set Active and raise OnLoaded. On failure it disposes the
 * unit of work and posts Invalid, again followed by OnLoaded, so listeners hear back either way.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BL.DataModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace BL.ViewModels
{
    public class AllCompaniesViewModel : DataModel
    {
        private ObservableCollection<CompanyViewModel> _companies = new ObservableCollection<CompanyViewModel>();

        public AllCompaniesViewModel()
        {
            Initialize();
        }

        public AllCompaniesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            State = ModelState.Fetching;
            RefreshCompanies();
        }

        public ObservableCollection<CompanyViewModel> Companies
        {
            get { return _companies; }
            // A notification is raised only for a different instance; fetching refills the current
            // instance in place rather than replacing it.
            set
            {
                if (_companies != value)
                {
                    _companies = value;
                    OnPropertyChanged("Companies");
                }
            }
        }

        private void RefreshCompanies()
        {
            if (!ThreadPool.QueueUserWorkItem(FetchCompaniesCallback))
            {
                State = ModelState.Invalid;
            }
        }

        private void FetchCompaniesCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();

            try
            {
                var companies = new CompanyRepository(unitOfWork);
                var tmpCompanies = companies.All;

                // BeginInvoke returns at once, so this worker ends before the UI work runs; the
                // unit of work stays open until the posted delegate disposes it.
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    Companies.Clear();
                    foreach (var company in tmpCompanies)
                    {
                        Companies.Add(new CompanyViewModel(EventAggregator, company));
                    }

                    unitOfWork.Dispose();
                    State = ModelState.Active;
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
            catch (Exception)
            {
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    State = ModelState.Invalid;
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
