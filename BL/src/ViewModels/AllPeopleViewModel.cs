/*
 * Fetches the people returned by PersonRepository.All on a thread-pool thread into a bindable
 * collection of PersonViewModel wrappers. The only constructor queues the fetch. The worker posts
 * to the dispatcher at ApplicationIdle priority to refill the collection, dispose the unit of work
 * and set Active. Failure disposes the unit of work and posts Invalid. Neither path raises
 * OnLoaded, and State is not set to Fetching beforehand.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BL.DataModels;
using DataStore;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace BL.ViewModels
{
    public class AllPeopleViewModel : DataModel
    {
        #region Private fields

        /// <summary>
        /// Readonly, so People always returns this same instance; refreshes clear and refill it in
        /// place, and bindings see collection notifications.
        /// </summary>
        private readonly ObservableCollection<PersonViewModel> _people = new ObservableCollection<PersonViewModel>();

        #endregion

        #region C-Tors
        
        public AllPeopleViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            RefreshPeople();
        }

        public void RefreshPeople()
        {
            // Public: each call queues another fetch, and overlapping fetches each clear and
            // refill the same collection.
            if (!ThreadPool.QueueUserWorkItem(FetchPeopleCallback))
            {
                State = ModelState.Invalid;
            }
        }

        private void FetchPeopleCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                var people = new PersonRepository(unitOfWork);
                var tmpPeople = people.All;

                Dispatcher.BeginInvoke(new ThreadStart(() => {
                    _people.Clear();
                    foreach (var person in tmpPeople)
                    {
                        _people.Add(new PersonViewModel(EventAggregator, person));
                    }

                    unitOfWork.Dispose();
                    State = ModelState.Active;

                }), DispatcherPriority.ApplicationIdle);
            }
            catch (Exception)
            {
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    State = ModelState.Invalid;
                }), DispatcherPriority.ApplicationIdle);
            }
        }

        #endregion

        #region Public fields

        public ObservableCollection<PersonViewModel> People
        {
            get { return _people; }
        }

        #endregion
    }
}
