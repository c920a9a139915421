/*
 * Loads all categories from the database on a thread-pool thread and rebuilds the Categories
 * collection of CategoryViewModel on the UI dispatcher. Either constructor sets State to Fetching
 * and queues the load. When the posted UI work runs, State becomes Active, or Invalid if the read
 * threw. The Loaded event is raised in both cases, so listeners learn the load has finished
 * whatever the outcome.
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
	public class AllCategoriesViewModel : DataModel {
		ObservableCollection<CategoryViewModel> _categories = new ObservableCollection<CategoryViewModel>();

		#region Initialization

		public AllCategoriesViewModel() {
			Initialize();
		}

		public AllCategoriesViewModel(IEventAggregator eventAggregator) : 
			base(eventAggregator) {
			Initialize();
		}

		private void Initialize() {
			State = DataModels.ModelState.Fetching;

			RefreshCategories();
		}

		private void RefreshCategories() {
			// If the work item is not queued, State goes to Invalid and Loaded is never raised.
			var success = ThreadPool.QueueUserWorkItem(FetchCategoriesCallback);
			if (!success) {
				State = DataModels.ModelState.Invalid;
			}
		}

		#endregion Initialization

		public ObservableCollection<CategoryViewModel> Categories {
			get { return _categories; }
			set {
				if (_categories != value) {
					_categories = value;
					OnPropertyChanged("Categories");
				}
			}
		}

		/// <summary>
		/// Background function to get categories from DB
		/// </summary>
		/// <param name="state"></param>
		private void FetchCategoriesCallback(object state) {
			var uow = CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork();
			try {
				var categoryRepository = new CategoryRepository(uow);
				var categories = categoryRepository.All;

				// execute the UI thread logic
				Dispatcher.BeginInvoke((ThreadStart)delegate() {
					Categories.Clear();
					foreach (var category in categories) {
						Categories.Add(new CategoryViewModel(EventAggregator, category));
					}
					// The categories sequence is enumerated in this delegate, so the unit of work
					// is disposed only after the loop.
					uow.Dispose();
					State = DataModels.ModelState.Active;
					OnLoaded(this, EventArgs.Empty);
				}, DispatcherPriority.ApplicationIdle);
			}
			catch (Exception) {
				uow.Dispose();
				Dispatcher.BeginInvoke((ThreadStart)delegate {
											State = DataModels.ModelState.Invalid;
											OnLoaded(this, EventArgs.Empty);
				}, DispatcherPriority.ApplicationIdle);
			}
		}
	}
}
