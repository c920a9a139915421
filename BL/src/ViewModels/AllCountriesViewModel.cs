/*
 * Fetches the countries returned by CountryRepository.All on a thread-pool thread and exposes them
 * as a bindable collection of CountryViewModel wrappers. Construction sets Fetching and queues the
 * only fetch this class starts, since the refresh method is private. The worker posts to the
 * dispatcher at ApplicationIdle priority to refill the collection, dispose the unit of work, set
 * Active and raise OnLoaded. Failure disposes the unit of work and posts Invalid, also followed by
 * OnLoaded.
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
    public class AllCountriesViewModel : DataModel
    {
        private ObservableCollection<CountryViewModel> _countries = new ObservableCollection<CountryViewModel>();

        public AllCountriesViewModel()
        {
            Initialize();
        }

        public AllCountriesViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            State = ModelState.Fetching;
            RefreshCategories();
        }

        private void RefreshCategories()
        {
            if (!ThreadPool.QueueUserWorkItem(FetchCountriesCallback))
            {
                State = ModelState.Invalid;
            }
        }

        public ObservableCollection<CountryViewModel> Countries
        {
            get { return _countries; }
            // Notifies only when a different instance is assigned; the fetch clears and refills
            // the existing one instead.
            set
            {
                if (_countries != value)
                {
                    _countries = value;
                    OnPropertyChanged("Countries");
                }
            }
        }

        private void FetchCountriesCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            var countries = new CountryRepository(unitOfWork);

            try
            {
                var tmpCountries = countries.All;
                // Posted rather than invoked, so the worker returns immediately and the unit of
                // work is disposed later inside the delegate, after the countries are wrapped.
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    Countries.Clear();
                    foreach (var country in tmpCountries)
                    {
                        Countries.Add(new CountryViewModel(EventAggregator, country));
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
