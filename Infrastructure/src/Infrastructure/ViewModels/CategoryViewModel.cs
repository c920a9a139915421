/*
 * Wraps one Category for editing and saving. It passes Id and Text through to the entity with
 * change notification. Validation comes from the entity's own IDataErrorInfo, and CanSave follows
 * the entity's IsValid flag. Save writes the entity inside a database transaction and calls the
 * base Save only after the commit succeeds. An Id of Guid.Empty marks an item that has not been
 * stored yet.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Infrastructure.CurrentData;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace Infrastructure.ViewModels
{
    public class CategoryViewModel : DataModelSingle<Category>, IDataErrorInfo
    {
        private bool _selected;

        public CategoryViewModel(IEventAggregator eventAggregator, Category category) : base(eventAggregator, category)
        {
            // State is Active as soon as the wrapper is built, since the entity is already in
            // hand.
            State = ModelState.Active;
        }

        public Category Category
        {
            get { return Item; }
        }

        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                Item.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public virtual string Text
        {
            get { return Item.Text; }
            set
            {
                Item.Text = value;
                OnPropertyChanged("Text");
            }
        }

        public virtual bool Selected
        {
            get { return _selected; }
            // This setter raises no PropertyChanged, so bindings do not see changes made from
            // code.
            set { _selected = value; }
        }

        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            get
            {
                // Call Item's Error Checker and set the Message in the View
                var result = String.Empty;
                // Item must implement IDataErrorInfo, or this cast throws.
                result = ((IDataErrorInfo)Item)[columnName];
                // Each validation query makes WPF re-query CanExecute on commands, so a save
                // command's enabled state tracks CanSave as the user edits.
                CommandManager.InvalidateRequerySuggested();
                return result;
            }
        }

        public string Error
        {
            get { return ((IDataErrorInfo)Item).Error; }
        }

        #endregion

        protected override bool CanSave
        {
            get
            {
                return Item.IsValid;
            }
        }

        public override void Save()
        {
            // Requires an event aggregator.
            Contract.Requires(EventAggregator != null);

            var db = Current.Container.Resolve<IDatabase>();

            using (var uow = db.CreateUnitOfWork())
            {
                try
                {
                    IRepository<Category> repository = new CategoryRepository(uow);

                    // Synced with datastore
                    uow.BeginTransaction();

                    repository.SaveOrUpdate(Item);

                    uow.CommitTransaction();
                }
                catch
                {
                    // Any failure rolls back the transaction and is rethrown, so base.Save is
                    // skipped and the caller sees the original exception.
                    uow.RollbackTransaction();
                    throw;
                }
            }

            base.Save();
        }

        protected override bool IsNewItem
        {
            // For example, a category created with no Id yet has Guid.Empty and counts as new.
            get { return Item.Id == Guid.Empty; }
        }
    }
}
