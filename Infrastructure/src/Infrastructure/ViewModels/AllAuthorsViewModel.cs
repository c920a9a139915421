/*
 * Loads every author on a thread-pool worker and fills a bindable collection of AuthorViewModel
 * items on the dispatcher thread. Construction starts the first load, and RefreshAuthors repeats
 * it. The worker resolves the database from the shared container, reads the author repository,
 * then hands the fill to the dispatcher at ApplicationIdle priority. The unit of work is disposed
 * after the fill or in the catch, and State ends as Active or Invalid.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Unity;
using DataStore;
using DataStore.Repositories;
using DataStore.Domain;

namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Description:
    /// ViewModel that represents the "All Authors" collection of Authors
    /// </summary>
    public class AllAuthorsViewModel : DataModel
    {
        readonly ObservableCollection<AuthorViewModel> _authors = new ObservableCollection<AuthorViewModel>();

        public AllAuthorsViewModel() { Initialize(); }
        public AllAuthorsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator) { Initialize(); }

        void Initialize()
        {
            RefreshAuthors();
        }

        public void RefreshAuthors()
        {
            // If the work item cannot be queued, State becomes Invalid at once and no fetch runs.
            if (!ThreadPool.QueueUserWorkItem(FetchAuthorsCallback))
                State = ModelState.Invalid;
        }

        void FetchAuthorsCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();

            try
            {
                IRepository<Author> authorsRepo = new AuthorRepository(unitOfWork);
                var authors = authorsRepo.All;

                //fill the collection on the dispatcher thread once it is idle; Invoke waits for it,
                //so a failure there reaches the catch below
                Dispatcher.Invoke(new ThreadStart(() =>
                {
                    // Clearing first makes a refresh replace the list instead of appending
                    // duplicates.
                    _authors.Clear();

                    foreach (Author author in authors)
                    {
                        _authors.Add(new AuthorViewModel(EventAggregator,
                                                                  author));
                    }

                    // The unit of work is released only after the loop has finished reading the
                    // authors.
                    unitOfWork.Dispose();
                    State = ModelState.Active;
                }), DispatcherPriority.ApplicationIdle);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to load Authors", ex);
                unitOfWork.Dispose();
                // BeginInvoke lets the worker finish without waiting, while the state change still
                // happens on the dispatcher thread.
                Dispatcher.BeginInvoke(new ThreadStart(() => State = ModelState.Invalid), DispatcherPriority.ApplicationIdle);
            }
        }

        public ObservableCollection<AuthorViewModel> Authors { get { return _authors; } }
    }
}
