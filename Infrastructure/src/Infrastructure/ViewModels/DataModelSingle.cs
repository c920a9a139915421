/*
 * Base for view models that each wrap one entity of type T, supplied at construction and never
 * replaced. It offers Save and Delete commands, each created on first read and then reused. The
 * commands call the virtual Save and Delete and are enabled by the virtual CanSave and CanDelete.
 * The default Save and Delete publish a saved or deleted event through the event aggregator, but
 * only when the object is a CatalogItemViewModel. For any other type they do nothing, so
 * subclasses override Save to persist.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Input;
using DataStore.Domain;
using Infrastructure.Events;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
    public class DataModelSingle<T> : DataModel
    {
        private T _item;
        private RelayCommand _saveCommand;
        private RelayCommand _deleteCommand;

        /// <summary>
        /// Without an aggregator argument, the implicit base constructor resolves one from the
        /// container.
        /// </summary>
        public DataModelSingle(T item)
        {
            Initialize(item);
        }

        public DataModelSingle(IEventAggregator eventAggregator, T item) : base(eventAggregator)
        {
            Initialize(item);
        }

        private void Initialize(T item)
        {
            _item = item;
        }

        protected virtual bool IsNewItem
        {
            get { throw new NotImplementedException(); }
        }


        public T Item
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// The command to delete the item.
        /// </summary>
        public virtual ICommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                {
                    // Both lambdas ignore the command parameter, so the command acts on the
                    // wrapped item alone.
                    _deleteCommand = new RelayCommand(
                        param => Delete(),
                        param => CanDelete
                    );
                }
                Contract.Ensures(Contract.Result<ICommand>() != null);
                return _deleteCommand;
            }
        }

        protected virtual void Delete()
        {
            // For any other derived type, Delete does nothing unless that type overrides it.
            var model = (this as CatalogItemViewModel);
            if (model != null)
            {
                PublishDeletedItem(model);
            }
        }

        protected virtual void PublishDeletedItem(CatalogItemViewModel item)
        {
            Contract.Requires(EventAggregator != null);
            Contract.Requires(item != null);
            // The deleted event carries the view model itself, not the bare entity.
            var deletedEvent = EventAggregator.GetEvent<DocumentDeletedEvent>();
            deletedEvent.Publish(item);
        }

        protected virtual bool CanDelete
        {
            // A view model that does not override this can always be deleted.
            get { return true; }
        }


        /// <summary>
        /// The command to save the item.
        /// </summary>
        public virtual ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand(
                            param => Save(),
                            param => CanSave
                        );
                }
                Contract.Ensures(Contract.Result<ICommand>() != null);
                return _saveCommand;
            }
        }

        public virtual void Save()
        {
            Contract.Requires(EventAggregator != null);
            var model = (this as CatalogItemViewModel);
            if(model != null)
            {
                // The base Save only announces the save and writes nothing to the store. Overrides
                // persist first and call this afterwards, as CoverViewModel does, so the event
                // follows a successful write.
                var savedEvent = EventAggregator.GetEvent<DocumentSavedEvent>();
                savedEvent.Publish(model);
            }
        }

        protected virtual bool CanSave
        {
            // A view model that does not override this can always be saved.
            get { return true; }
        }
    }
}
