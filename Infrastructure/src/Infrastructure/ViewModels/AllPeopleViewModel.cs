/*
 * Loads every person on a thread-pool thread and fills a fixed observable list of PersonViewModel
 * on the dispatcher thread. The constructor queues the first load. RefreshPeople is public, so it
 * can be called again to clear and refill the same collection instance. The pool thread blocks
 * until the dispatcher finishes the rebuild, which disposes the unit of work and sets State to
 * Active. On failure, State becomes Invalid. No OnLoaded is raised, and State is not set to
 * Fetching beforehand.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using Infrastructure.CurrentData;
using Microsoft.Practices.Composite.Events;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace Infrastructure.ViewModels
{
    public class AllPeopleViewModel : DataModel
    {
        private readonly ObservableCollection<PersonViewModel> _people =
            new ObservableCollection<PersonViewModel>();

        public AllPeopleViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            RefreshPeople();
        }

        public void RefreshPeople()
        {
            if (!ThreadPool.QueueUserWorkItem(FetchPeopleCallback))
            {
                // If queueing fails, State becomes Invalid and no load runs.
                State = ModelState.Invalid;
            }
        }

        private void FetchPeopleCallback(object state)
        {
            var db = Current.Container.Resolve<IDatabase>();
            // Resolving the database and opening the unit of work happen before the try, so their
            // exceptions are not handled here.
            var unitOfWork = db.CreateUnitOfWork();

#pragma warning disable 618
            try
            {
                var repository = new PersonRepository(unitOfWork);
                var people = repository.All;

                // Invoke waits for the delegate, so a failure in it reaches the catch below.
                Dispatcher.Invoke(
                    new ThreadStart(delegate
                                        {
                                            _people.Clear();
                                            foreach (var person in people)
                                            {
                                                _people.Add(new PersonViewModel(EventAggregator, person));
                                            }
                                            unitOfWork.Dispose();
                                            State = ModelState.Active;
                                        }),
                    DispatcherPriority.ApplicationIdle);
            }
#pragma warning restore 618
            catch (Exception unhandledException)
            {
                Log.Error("Failed to load People", unhandledException);
                unitOfWork.Dispose();
                // The Invalid state is posted without waiting, and no OnLoaded follows.
                Dispatcher.BeginInvoke(new ThreadStart(delegate { State = ModelState.Invalid; }),
                                       DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Only a getter is exposed, so bindings keep the same collection across refreshes.
        /// </summary>
        public ObservableCollection<PersonViewModel> People
        {
            get { return _people; }
        }
    }
}
