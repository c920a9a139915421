using System;
using System.Collections.ObjectModel;
using BL.DataModels;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;
using DataStore.Repositories;
using System.Threading;
using DataStore;
using System.Windows.Threading;
using System.Collections.Generic;

namespace BL.ViewModels
{
    /// <summary>
    /// An object that contains the presentation data
    /// for a set of links in the database.
    /// </summary>
    public class AllLinksViewModel : DataModel
    {
        #region Construction / Destruction

        /// <summary>
        /// Starts in Fetching and queues the load at once; Links stays empty until the callback's
        /// dispatcher work runs.
        /// </summary>
        public AllLinksViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            State = ModelState.Fetching;
            RefreshLinks();
        }

        private void RefreshLinks()
        {
            // QueueUserWorkItem returns false only when the item could not be queued; the state
            // then goes straight to Invalid and OnLoaded is never raised.
            if (ThreadPool.QueueUserWorkItem(FetchLinksCallback) == false) // if refreshing has failed
            {
                State = ModelState.Invalid; // fetching link list failed
            }
        }

        /// <summary>
        /// Runs on a pool thread. The unit of work stays open until the UI thread has built the
        /// view models, so it is disposed inside the dispatched delegate on success.
        /// </summary>
        private void FetchLinksCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            // then we get the links
            ILinkRepository linkRepository;

            try
            {
                linkRepository = new LinkRepository(unitOfWork);
                IEnumerable<Link> links = linkRepository.All;
                // Links, State and OnLoaded are touched only on the dispatcher thread because
                // bound collections must change on the UI thread.
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate()
                {
                    this.Links.Clear();
                    foreach (var link in links)
                    {
                        this.Links.Add(new LinkViewModel(this.EventAggregator, link));
                    }
                    unitOfWork.Dispose();
                    this.State = ModelState.Active; // the viewmodel is active
                    this.OnLoaded(this, EventArgs.Empty);
                });
            }
            catch(Exception)
            {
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

        #region Properties

        /// <summary>
        /// Replacing the collection notifies, but the load fills the existing instance.
        /// </summary>
        private ObservableCollection<LinkViewModel> _links = new ObservableCollection<LinkViewModel>();

        public ObservableCollection<LinkViewModel> Links
        {
            get { return _links; }
            set
            {
                if (_links != value)
                {
                    _links = value;
                    OnPropertyChanged("Links");
                }
            }
        }

        #endregion Properties
    }
}
