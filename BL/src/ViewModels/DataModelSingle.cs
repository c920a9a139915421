/*
 * Base for view models that wrap one item of type T, offering lazily created Save and Delete
 * commands whose enabled state comes from CanSave and CanDelete. Both commands act only when the
 * instance is a CatalogItemViewModel, publishing it through the event aggregator as a
 * DocumentSavedEvent or DocumentDeletedEvent. For any other T they do nothing unless a subclass
 * overrides them.
 */
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using BL.Events;
using System.Diagnostics.Contracts;

namespace BL.ViewModels {
	public partial class DataModelSingle<T> : DataModel {

		T _item;
		RelayCommand _saveCommand;
		RelayCommand _deleteCommand;

		#region initialization

		public DataModelSingle(T item) {
			Initialize(item);
		}

		public DataModelSingle(IEventAggregator eventAggregator, T item) : base(eventAggregator) {
			Initialize(item);
		}

		void Initialize(T item) {

			_item = item;
		}

		#endregion initialization

		public T Item {
			get { return _item; }
		}

		#region Delete Command

		public virtual ICommand DeleteCommand {
			get {
				if (_deleteCommand == null) {
					_deleteCommand = new RelayCommand(
						 param => Delete(),
						 param => CanDelete
						);
				}
				return _deleteCommand;
			}
		}

		protected virtual void Delete() {
			// Nothing is removed here; the item is only published.
			if (this is CatalogItemViewModel) {
				PublishDeletedItem(this as CatalogItemViewModel);
			}
		}

		protected virtual void PublishDeletedItem(CatalogItemViewModel item) {

			DocumentDeletedEvent evnt = EventAggregator.GetEvent<DocumentDeletedEvent>();
			evnt.Publish(item);
		}

		#endregion Delete Command

		#region Save Command

		public virtual ICommand SaveCommand {
			get {
				if (_saveCommand == null) {
					_saveCommand = new RelayCommand(
						 param => Save(),
						 param => CanSave
						);
				}
				return _saveCommand;
			}
		}

		public virtual void Save() {
			if (this is CatalogItemViewModel) {
				DocumentSavedEvent evnt = EventAggregator.GetEvent<DocumentSavedEvent>();
				evnt.Publish(this as CatalogItemViewModel);
			}
		}

		#endregion Save Command
	}
}
