/*
 * Loads every Link on a thread-pool thread and rebuilds Links as LinkViewModels on the dispatcher
 * at ApplicationIdle priority. State goes from Fetching to Active when the load succeeds, or to
 * Invalid when it fails. Loaded is raised in both outcomes, so listeners must check State to tell
 * them apart. The load starts only from the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
    public class AllLinksViewModel : DataModel
    {
        public ObservableCollection<LinkViewModel> Links
        {
            get
            {
                return _links;
            }

            set
            {
                // A new collection instance is compared by reference and announced. The fetch
                // clears and fills whichever instance Links holds when the dispatcher runs the
                // delegate.
                if (_links != value)
                {
                    _links = value;
                    OnPropertyChanged("Links");
                }
            }
        }

        ObservableCollection<LinkViewModel> _links = new ObservableCollection<LinkViewModel>();
        #region Methods

        public AllLinksViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // Set before queuing, so bindings show Fetching until the dispatcher delegate changes
            // State.
            State = ModelState.Fetching;
            RefreshLinks();
        }

        private void RefreshLinks()
        {
            // If the thread pool does not accept the work item, no load happens and Loaded is
            // never raised.
            if (!ThreadPool.QueueUserWorkItem(FetchLinksCallback))
            {
                State = ModelState.Invalid;
            }
        }

        private void FetchLinksCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                IRepository<Link> repository = new LinkRepository(unitOfWork);
                var links = repository.All;
                Dispatcher.BeginInvoke(
                    new ThreadStart(delegate
                    {
                        Links.Clear();
                        foreach (Link link in links)
                        {
                            Links.Add(new LinkViewModel(EventAggregator, link));
                        }
                        // Disposal comes after the loop has read every link.
                        unitOfWork.Dispose();
                        State = ModelState.Active;
                        OnLoaded(this, EventArgs.Empty);
                    }), DispatcherPriority.ApplicationIdle
                    );

            }
            catch (Exception ex)
            {
                Log.Error("Failed to load Links", ex);
                unitOfWork.Dispose();
                // Loaded is raised on this path too, after State becomes Invalid.
                this.Dispatcher.BeginInvoke(new ThreadStart(delegate
                {
                    State = ModelState.Invalid;
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
        }
        #endregion
    }
}
