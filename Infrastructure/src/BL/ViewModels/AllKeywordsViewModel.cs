/*
 * Loads all keywords on a thread-pool thread into an observable collection of KeywordViewModel
 * items, and logs each stage. Both constructors go through Initialize, which resolves the logger,
 * marks the model Fetching and queues the fetch. The results are wrapped on the Dispatcher thread.
 * State is then set to Active or Invalid, and OnLoaded is raised in both cases, so listeners must
 * check State to tell success from failure.
 */
using System.Collections.ObjectModel;
using System.Threading;
using BL.DataModels;
using DataStore;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using log4net;
using System.ComponentModel;
using BL;
using System.Windows.Threading;

namespace BL.ViewModels
{
	public class AllKeywordsViewModel : DataModel
	{
		#region Variables

		private ILog _log;

		private ObservableCollection<KeywordViewModel> _keywords = new ObservableCollection<KeywordViewModel>();

		#endregion

		#region Properties

		public ObservableCollection<KeywordViewModel> Keywords
		{
			get { return _keywords; }
			// Replacing the collection raises PropertyChanged. The fetch callback fills whatever
			// instance Keywords holds when the dispatcher runs it, not the one present when the
			// fetch started.
			set
			{
				if (_keywords != value)
				{
					_keywords = value;
					OnPropertyChanged("Keywords");
				}
			}
		}

		#endregion

		#region Constructors

		public AllKeywordsViewModel()
		{
			Initialize();
		}

		public AllKeywordsViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
		{
			Initialize();
		}

		#endregion

		#region Private Functions

		private void Initialize()
		{
			// The logger must be resolved before RefreshKeywords, because both the refresh and the
			// worker callback write to it.
			_log = CurrentData.Current.Container.Resolve<ILog>();
			State = ModelState.Fetching;
			RefreshKeywords();
		}

		private void RefreshKeywords()
		{
			_log.Debug("Refreshing keywords");
			if (!ThreadPool.QueueUserWorkItem(FetchKeywordsCallback))
				State = ModelState.Invalid;
		}

		private void FetchKeywordsCallback(object state)
		{
			_log.Debug("Fetching keywords from database");
			IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
			var unitOfWork = database.CreateUnitOfWork();
			// The repository is created before the try, so the catch below covers only reading All
			// and queuing the dispatcher call.
			var repository = new KeywordRepository(unitOfWork);
			try
			{
				var keywords = repository.All;
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) delegate
				{
					Keywords.Clear();
					foreach (var author in keywords)
					{
						Keywords.Add(new KeywordViewModel(EventAggregator, author));
					}
					unitOfWork.Dispose();
					State = ModelState.Active;
					OnLoaded(this, System.EventArgs.Empty);
				});
			}
			catch (System.Exception ex)
			{
				// Logs the failure on the worker thread, then marks Invalid and raises OnLoaded on
				// the Dispatcher thread, the same as the success path.
				_log.Error("Failed to load keywords", ex);
                unitOfWork.Dispose();
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) (() =>
				{
					State = ModelState.Invalid;
					OnLoaded(this, System.EventArgs.Empty);
				}));
			}
		}

		#endregion
	}
}
