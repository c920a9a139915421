/*
 * Loads every keyword from the database on a thread-pool worker and fills Keywords with
 * KeywordViewModel wrappers on the dispatcher thread. Construction sets State to Fetching and
 * queues the load. The worker reads the repository, then posts to the dispatcher at idle priority
 * the list-building, the disposal of the unit of work, the switch to Active and the Loaded event.
 * If reading fails, State becomes Invalid and Loaded is still raised, so listeners see the load
 * end either way.
 */
using BL.DataModels;
using log4net;
using Microsoft.Practices.Composite.Events;
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using System.Threading;
using System.Collections.Generic;

namespace BL.ViewModels
{
    public class AllKeywordsViewModel : DataModel
    {
        #region members
        /// <summary>
        /// Resolved in Initialize before the load is queued, since the worker logs through it.
        /// </summary>
        private ILog _log;
        #endregion

        #region Construction / Destruction

        public AllKeywordsViewModel()
        {
            Initialize();
        }

        public AllKeywordsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            _log = CurrentData.Current.Container.Resolve<ILog>();
            // Set before the worker is queued; the worker's later state change is posted to the
            // dispatcher and runs after this one.
            State = ModelState.Fetching;
            RefreshKeywords();
        }

        private void RefreshKeywords()
        {
            _log.Debug("Refreshing keywords");
            if (ThreadPool.QueueUserWorkItem(FetchKeywordsCallback) == false) // if refreshing has failed
            {
                // On this path no Loaded event is raised.
                State = ModelState.Invalid; // fetching keyword list failed
            }
        }

        #endregion Construction / Destruction

        #region Properties

        /// <summary>
        /// Created up front so Keywords is never null before loading ends; the load clears and
        /// refills this same instance, so bindings see item changes rather than a replaced
        /// collection.
        /// </summary>
        private ObservableCollection<KeywordViewModel> _keywords = new ObservableCollection<KeywordViewModel>();
        public ObservableCollection<KeywordViewModel> Keywords
        {
            get { return _keywords; }
            set
            {
                if (_keywords != value)
                {
                    _keywords = value;
                    OnPropertyChanged("Keywords");
                }
            }
        }

        #endregion Properties

        #region Backround loaders
        // this is executed by the worker thread when fetching keyword list
        private void FetchKeywordsCallback(object state)
        {
            _log.Debug("Fetching keywords from database");
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            // first load keywords
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            IKeywordRepository keywordRepository = new KeywordRepository(unitOfWork);

            try
            {
                ICollection<Keyword> keywords = keywordRepository.All;
                // ensure that state is set from the UI thread
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate()
                {
                    this.Keywords.Clear();
                    foreach (var keyword in keywords)
                    {
                        this.Keywords.Add(new KeywordViewModel(this.EventAggregator, keyword));
                    }
                    // The unit of work stays open until the wrappers have been built on the
                    // dispatcher thread.
                    unitOfWork.Dispose();
                    this.State = ModelState.Active; // the viewmodel is active now
                    this.OnLoaded(this, EventArgs.Empty); // loading finished
                });
            }
            catch (Exception e)
            {
                _log.Error("Failed to load keywords", e);
                // release unit of work
                unitOfWork.Dispose();
                // May be other thread. Ensure that access to state is on Dispatcher thread

                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate()
                {
                    State = ModelState.Invalid; // loading failed
                    OnLoaded(this, EventArgs.Empty); // loading finished
                });
            }
        }
        #endregion
    }
}
