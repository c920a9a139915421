/*
 * Loads all links on a thread-pool thread and wraps each one in a LinkViewModel inside an
 * observable collection. The constructor marks the model Fetching and queues the load. Unlike the
 * other list models, the worker waits for the dispatcher step to finish. State ends as Active or
 * Invalid, and OnLoaded is raised either way.
 */
using System.Collections.ObjectModel;
using System.Threading;
using BL.DataModels;
using DataStore;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using System.ComponentModel;
using BL;
using System.Windows.Threading;

namespace BL.ViewModels
{
	public class AllLinksViewModel : DataModel
	{
		#region Properties

		public ObservableCollection<LinkViewModel> Links
		{
			get { return _links; }
			set
			{
				// Assigning a different collection raises PropertyChanged. The fetch later clears
				// and fills the instance held at that moment.
				if (_links != value)
				{
					_links = value;
					OnPropertyChanged("Links");
				}
			}
		}

		#endregion

		private ObservableCollection<LinkViewModel> _links = new ObservableCollection<LinkViewModel>();

		public AllLinksViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
		{
			State = ModelState.Fetching;
			RefreshLinks();
		}

		private void RefreshLinks()
		{
			// If the work item cannot be queued, State goes straight from Fetching to Invalid, and
			// OnLoaded is not raised.
			if (!ThreadPool.QueueUserWorkItem(FetchLinksCallback))
				State = ModelState.Invalid;
		}

		private void FetchLinksCallback(object state)
		{
			IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

			var unitOfWork = database.CreateUnitOfWork();
			LinkRepository repository;
			try
			{
				repository = new LinkRepository(unitOfWork);
				var links = repository.All;
				// The unit of work stays open until the links are wrapped on the dispatcher
				// thread, then it is disposed. Invoke waits for the delegate, so a failure in it
				// reaches the catch below.
				Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart) delegate
				{
					Links.Clear();
					foreach (var link in links)
					{
						Links.Add(new LinkViewModel(EventAggregator, link));
					}
					unitOfWork.Dispose();
					State = ModelState.Active;
					OnLoaded(this, System.EventArgs.Empty);
				});

			}
			catch (System.Exception)
			{
				// Reached when the repository, reading All or the synchronous dispatcher step
				// throws. Invalid and OnLoaded are posted without waiting.
				unitOfWork.Dispose();
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) (() =>
				{
					State = ModelState.Invalid;
					OnLoaded(this, System.EventArgs.Empty);
				})); 
			}
		}
	}
}
