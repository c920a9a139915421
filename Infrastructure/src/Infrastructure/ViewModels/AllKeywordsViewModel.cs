/*
 * Loads every keyword from the database on a thread-pool thread and rebuilds an observable list of
 * KeywordViewModel on the dispatcher thread. Both constructors set State to Fetching and queue the
 * fetch, so Current.Container must already hold an IDatabase registration. The callback reads the
 * repository, then posts the rebuild at ApplicationIdle priority. That rebuild disposes the unit
 * of work, sets State to Active and raises OnLoaded. When reading fails, State becomes Invalid and
 * OnLoaded is still raised, so listeners learn that the load ended either way.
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
    public class AllKeywordsViewModel : DataModel
    {
        private ObservableCollection<KeywordViewModel> _keywords =
            new ObservableCollection<KeywordViewModel>();

        public AllKeywordsViewModel()
        {
            Initialize();
        }

        public AllKeywordsViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            State = ModelState.Fetching;
            RefreshKeywords();
        }

        private void RefreshKeywords()
        {
            Log.Debug("Refreshing keywords");

            // A false return means the work item was never queued, so State becomes Invalid at
            // once and OnLoaded is never raised.
            if (!ThreadPool.QueueUserWorkItem(FetchKeywordsCallback))
            {
                State = ModelState.Invalid;
            }
        }

        public ObservableCollection<KeywordViewModel> Keywords
        {
            get { return _keywords; }
            set
            {
                // PropertyChanged is raised only when a different collection instance is assigned.
                if (_keywords != value)
                {
                    _keywords = value;
                    OnPropertyChanged("Keywords");
                }
            }
        }

        private void FetchKeywordsCallback(object state)
        {
            Log.Debug("Fetching keywords from database");

            // Resolving the database and creating the unit of work happen before the try, so
            // exceptions from these steps are not handled by the catch below.
            var db = Current.Container.Resolve<IDatabase>();
            var unitOfWork = db.CreateUnitOfWork();
            var repository = new KeywordRepository(unitOfWork);

#pragma warning disable 618
            try
            {
                // The unit of work is disposed only inside the dispatcher delegate, after these
                // keywords have been enumerated there.
                var keywords = repository.All;

                // BeginInvoke returns without waiting, so the catch below handles failures from
                // reading the repository, but not failures from the delegate, which runs later on
                // the dispatcher thread.
                Dispatcher.BeginInvoke(
                    new ThreadStart(delegate
                                        {
                                            Keywords.Clear();
                                            foreach (var keyword in keywords)
                                            {
                                                Keywords.Add(new KeywordViewModel(EventAggregator, keyword));
                                            }
                                            unitOfWork.Dispose();
                                            State = ModelState.Active;
                                            OnLoaded(this, EventArgs.Empty);
                                        }),
                    DispatcherPriority.ApplicationIdle);
            }
#pragma warning restore 618
            catch (Exception unhandledException)
            {
                Log.Error("Failed to load Keywords", unhandledException);
                // The unit of work is disposed here because the success delegate that would
                // dispose it was never posted.
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(
                    new ThreadStart(delegate
                                        {
                                            State = ModelState.Invalid;
                                            OnLoaded(this, EventArgs.Empty);
                                        }),
                    DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
