/*
 * Holds the catalog of books as CatalogItemViewModel items, loaded in the background, plus a
 * selection and a command that deletes the selected item. The constructor marks the model Fetching
 * and queues the load. The worker reads all books through a unit of work, and the dispatcher
 * rebuilds CatalogItems at ApplicationIdle priority, then sets Active, or Invalid on error.
 * Deleting runs the item's own DeleteCommand, removes it from the list and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace BL.ViewModels {
	public class AllBooksViewModel : DataModel {
		ObservableCollection<CatalogItemViewModel> _catalogItems = new ObservableCollection<CatalogItemViewModel>();
		CatalogItemViewModel _selected;
		RelayCommand _deleteSelectedCommand;

		#region Initialization

		public AllBooksViewModel(IEventAggregator eventAggregator) :
			base(eventAggregator) {
			State = DataModels.ModelState.Fetching;

			RefreshCatalogItems();
		}

		public void RefreshCatalogItems() {
			bool success = ThreadPool.QueueUserWorkItem(new WaitCallback(FetchCatalogItemsCallback));
			if (!success)
				State = DataModels.ModelState.Invalid;
		}

		#endregion

		public ObservableCollection<CatalogItemViewModel> CatalogItems {
			get { return _catalogItems; }
			private set {
				if (_catalogItems != value) {
					_catalogItems = value;
					OnPropertyChanged("CatalogItems");
				}
			}
		}

		/// <summary>
		/// Background function to get books from DB
		/// </summary>
		/// <param name="state"></param>
		private void FetchCatalogItemsCallback(object state) {
			var uow = CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork();
			try {
				var bookRepository = new BookRepository(uow);
				var books = bookRepository.All;

				// execute the UI thread logic
				Dispatcher.BeginInvoke((ThreadStart)delegate()
				                                    	{
				                                    		// books is enumerated here on the UI thread, so the
				                                    		// unit of work is disposed only after the loop.
				                                    		CatalogItems.Clear();
				                                    		foreach (var book in books) {
				                                    			CatalogItems.Add(new CatalogItemViewModel(EventAggregator, book));
				                                    		}
				                                    		uow.Dispose();
				                                    		State = DataModels.ModelState.Active;
				                                    	}, DispatcherPriority.ApplicationIdle);
			}
			catch (Exception) {
				uow.Dispose();
				Dispatcher.BeginInvoke((ThreadStart)delegate { State = DataModels.ModelState.Invalid; },
				                       DispatcherPriority.ApplicationIdle);
			}
		}

		public CatalogItemViewModel Selected {
			get { return _selected; }
			set {
				// Only an item already in the collection, or null, is accepted; any other view
				// model throws ArgumentException, so Selected cannot be set to an item outside the
				// list.
				if (_catalogItems.Contains(value) || value == null) {
					_selected = value;
					OnPropertyChanged("Selected");
				}
				else {
					throw new System.ArgumentException("Non-existing viewmodel selected.");
				}
			}
		}

		public ICommand DeleteSelectedCommand {
			get {
				if (_deleteSelectedCommand == null) {
					// Created lazily once; CanDeleteSelected makes the command unavailable while
					// nothing is selected.
					_deleteSelectedCommand = new RelayCommand(
						param => DeleteSelected(),
						param => CanDeleteSelected
						);
				}
				return _deleteSelectedCommand;
			}
		}

		protected bool CanDeleteSelected {
			get { return Selected != null; }
		}

		private void DeleteSelected() {
			// Order matters: the removal needs Selected still set, and the final null is accepted
			// by the setter even though the item is no longer in the list.
			Selected.DeleteCommand.Execute(null);
			CatalogItems.Remove(Selected);
			Selected = null;
		}
	}
}
