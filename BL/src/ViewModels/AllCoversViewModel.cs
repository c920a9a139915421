/*
 * Loads every cover from the database in the background and exposes them as Covers plus two
 * filtered views, FrontCovers and BackCovers, chosen by CoverType. The constructor sets Fetching
 * and queues the fetch. The UI-thread delegate rebuilds Covers, marks the model Active and raises
 * property changes for all three lists before raising Loaded. On failure the state becomes
 * Invalid, Loaded is raised and the same three notifications follow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using System.Linq;

namespace BL.ViewModels {
	public class AllCoversViewModel : DataModel {
		readonly ObservableCollection<CoverViewModel> _covers = new ObservableCollection<CoverViewModel>();

		#region Initialization

		public AllCoversViewModel(IEventAggregator eventAggregator) : base(eventAggregator) {
			State = DataModels.ModelState.Fetching;

			RefreshCovers();
		}
		#endregion

		private void RefreshCovers() {
			bool success = ThreadPool.QueueUserWorkItem(new WaitCallback(FetchCoversCallback));
			if (!success) {
				State = DataModels.ModelState.Invalid;
			}
		}

		/// <summary>
		/// Background function to get covers from DB
		/// </summary>
		/// <param name="state"></param>
		private void FetchCoversCallback(object state) {
			var uow = CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork();
			try {
				var coverRepository = new CoverRepository(uow);
				var covers = coverRepository.All;

				// execute the UI thread logic
				Dispatcher.BeginInvoke((ThreadStart)delegate {
				                                    	Covers.Clear();
				                                    	foreach (var cover in covers) {
				                                    		Covers.Add(new CoverViewModel(EventAggregator, cover));
				                                    	}
				                                    	// covers is enumerated in this delegate, so the unit
				                                    	// of work stays open until the loop ends.
				                                    	uow.Dispose();
				                                    	State = DataModels.ModelState.Active;
														// FrontCovers and BackCovers are computed queries
														// with no change notification of their own, so
														// bindings re-read them only when these names are
														// raised.
														OnPropertyChanged("Covers");
														OnPropertyChanged("FrontCovers");
														OnPropertyChanged("BackCovers");
														OnLoaded(this, EventArgs.Empty);
				                                    }, DispatcherPriority.ApplicationIdle);
			}
			catch (Exception) {
				uow.Dispose();
				Dispatcher.BeginInvoke((ThreadStart)delegate {
				                                    	State = DataModels.ModelState.Invalid;
														OnLoaded(this, EventArgs.Empty);
														OnPropertyChanged("Covers");
														OnPropertyChanged("FrontCovers");
														OnPropertyChanged("BackCovers");
				                                    }, DispatcherPriority.ApplicationIdle);
			}
		}

		public ObservableCollection<CoverViewModel> Covers {
			get { return _covers; }
		}

		public IEnumerable<CoverViewModel> FrontCovers {
			// Evaluated lazily on each enumeration, so the result reflects Covers at the moment it
			// is read; a cover whose Type is neither Front nor Back appears in neither filter.
			get { return Covers.Where(c => c.Type == CoverType.Front); }
		} 

		public IEnumerable<CoverViewModel> BackCovers {
			get { return Covers.Where(c => c.Type == CoverType.Back); }
		} 
	}
}
