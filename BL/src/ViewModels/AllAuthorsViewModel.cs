/*
 * Loads every author from the database on a thread-pool thread and fills an observable collection
 * of AuthorViewModel on the UI dispatcher. RefreshAuthors queues the fetch. The callback opens a
 * unit of work, reads the repository, then posts the rebuild of the collection at ApplicationIdle
 * priority, after which State becomes Active. If queuing fails or the read throws, State becomes
 * Invalid instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace BL.ViewModels {
	public class AllAuthorsViewModel : DataModel {
		readonly ObservableCollection<AuthorViewModel> _authors = new ObservableCollection<AuthorViewModel>();

		#region Initialization

		public AllAuthorsViewModel() {
			Initialize();
		}

		public AllAuthorsViewModel(IEventAggregator eventAggregator) : base(eventAggregator) {
			Initialize();
		}

		private void Initialize() {
			RefreshAuthors();
		}

		public void RefreshAuthors() {
			// A false return means the fetch will not run, so the model is marked Invalid at once.
			bool success = ThreadPool.QueueUserWorkItem(FetchAuthorsCallback);
			if (!success)
				State = DataModels.ModelState.Invalid;
		}

		/// <summary>
		/// Background function to get authors from DB
		/// </summary>
		/// <param name="state"></param>
		private void FetchAuthorsCallback(object state) {
			var uow = CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork();
			try {
				var authorRepository = new AuthorRepository(uow);
				var authors = authorRepository.All;

				// execute the UI thread logic
				Dispatcher.BeginInvoke((ThreadStart)delegate()
				                                    	{
				                                    		_authors.Clear();
				                                    		foreach (var author in authors) {
				                                    			_authors.Add(new AuthorViewModel(EventAggregator, author));
				                                    		}
				                                    		// authors is enumerated inside this delegate, so the
				                                    		// unit of work is kept open until the loop has run
				                                    		// and is disposed only then.
				                                    		uow.Dispose();
				                                    		State = DataModels.ModelState.Active;
				                                    	}, DispatcherPriority.ApplicationIdle);
			}
			catch (Exception) {
				// On failure the unit of work is disposed here on the worker thread, and only the
				// state change is posted to the UI thread.
				uow.Dispose();
				Dispatcher.BeginInvoke((ThreadStart)delegate { State = DataModels.ModelState.Invalid; },
				                       DispatcherPriority.ApplicationIdle);
			}
		}

		#endregion Initialization

		public ObservableCollection<AuthorViewModel> Authors {
			get { return _authors; }
		}
	}
}
