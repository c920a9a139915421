/*
 * Wraps a country entity for display and editing, and loads the full country list in the
 * background. CountryViewModel forwards each property to the wrapped entity. Its setters raise
 * PropertyChanged only when the stored value changes, except Id, which raises it on every set.
 * AllCountriesViewModel sets State to Fetching and queues a thread-pool fetch through a new unit
 * of work. On the constructing thread it then rebuilds Countries, disposes the unit of work, sets
 * State to Active and raises Loaded. On failure it logs the error, disposes the unit of work, sets
 * State to Invalid and still raises Loaded.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using DataStore.Domain;
using Infrastructure.Events;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace Infrastructure.ViewModels
{
    public class CountryViewModel : DataModelSingle<Country>, IDataErrorInfo
    {
        public CountryViewModel(IEventAggregator eventAggregator, Country country)
            : base(eventAggregator, country)
        {
            // The view model starts Active because the entity is supplied whole at construction
            // and nothing has to be fetched.
            State = ModelState.Active;
        }

        #region Properties

        public Country Country
        {
            get { return Item; }
        }

        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                Item.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public virtual string Name
        {
            get { return Item.Name; }
            set
            {
                // This is a string value comparison, so a change from null to an empty string
                // still counts as a change and raises the event.
                if(Item.Name != value)
                {
                    Item.Name = value;
                    OnPropertyChanged("Name");
                }
                
            }
        }

        public virtual Language Language
        {
            get
            {
                return Item.Language;
            }
            set
            {
                // The comparison is by reference, so an equal but distinct Language instance still
                // replaces the stored one and raises the event.
                if(!ReferenceEquals(Item.Language,value))
                {
                    Item.Language = value;
                    OnPropertyChanged("Language");
                }
                
            }
        }

        public virtual Link Flag
        {
            get
            {
                return Item.Flag;
            }
            set
            {
                // As with Language, a different Link instance counts as a change even if it holds
                // the same data.
                if (!ReferenceEquals(Item.Flag, value))
                {
                    Item.Flag = value;
                    OnPropertyChanged("Flag");
                }
                
            }
        }

        #endregion

        #region IDataErrorInfo

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

        public string this[string columnName]
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        public override String ToString()
        {
            // Returns the entity's name, so lists that render items through ToString show the
            // country name.
            var country = Name;
            Contract.Ensures(Contract.Result<String>() != null);
            return country;
        }
    }

    public class AllCountriesViewModel : DataModel
    {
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
            // State stays Fetching until the dispatched delegate sets it to Active, or the failure
            // path sets it to Invalid.
            State = ModelState.Fetching;
            RefreshCategories();
        }

        private void RefreshCategories()
        {
            // If the work item is not queued, no fetch runs, State is Invalid and Loaded is never
            // raised.
            if (!System.Threading.ThreadPool.QueueUserWorkItem(FetchCountriesCallback))
            {
                State = ModelState.Invalid;
            }
        }

        #region Properties

        private System.Collections.ObjectModel.ObservableCollection<CountryViewModel> _countries =
            new System.Collections.ObjectModel.ObservableCollection<CountryViewModel>();
        public System.Collections.ObjectModel.ObservableCollection<CountryViewModel> Countries
        {
            get { return _countries;  }
            set
            {
                if(_countries != value)
                {
                    _countries = value;
                    OnPropertyChanged("Countries");
                }
            }
        }



        #endregion

        #region Domain

        private void FetchCountriesCallback(object state)
        {
            var database = CurrentData.Current.Container.Resolve<DataStore.IDatabase>();
            var unitOfWork = database.CreateUnitOfWork();
            var repository = new DataStore.Repositories.CountryRepository(unitOfWork);
            try
            {
                //Dispatch the result back to the UI thread.
                var countries = repository.All;
                // The unit of work stays open until the UI thread has built the view models, since
                // the fetched countries may still read from it. Invoke waits for the delegate, so a
                // failure in it reaches the catch below.
                Dispatcher.Invoke(new System.Threading.ThreadStart(() =>
                                                                                 {
                                                                                     // Clearing first keeps the list equal to the fetched
                                                                                     // set even if it already holds items.
                                                                                     Countries.Clear();
                                                                                     foreach (var country in countries)
                                                                                         Countries.Add(new CountryViewModel(EventAggregator,country));
                                                                                     unitOfWork.Dispose();
                                                                                     State = ModelState.Active;
                                                                                     // Loaded is raised after State becomes Active, so
                                                                                     // handlers see the final state.
                                                                                     OnLoaded(this, System.EventArgs.Empty);
                                                                                 }),
                                       System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            }
            catch (Exception exception)
            {
                // The error is logged on the worker thread. Only the state change and Loaded are
                // sent back to the dispatcher thread.
                Log.Error("Failed to load Countries", exception);
                unitOfWork.Dispose();
                // BeginInvoke does not wait, so the callback ends right after it posts the
                // failure.
                Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() =>
                                                               {
                                                                   State = ModelState.Invalid;
                                                                   OnLoaded(this, System.EventArgs.Empty);
                                                               }),
                                       System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        #endregion
    }
}
