/*
 * Adapts a Category into a bindable view model that validates through the entity's own
 * IDataErrorInfo and saves through a CategoryRepository. Each validation query also asks WPF to
 * re-evaluate command availability, and CanSave follows the entity's IsValid, so commands bound to
 * saving can track the current errors. Save adds or updates the category inside a transaction,
 * rolls back and rethrows on failure, and calls the base Save only after a commit.
 */
using BL.DataModels;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using DataStore.Domain;
using DataStore.Repositories;
using DataStore;

namespace BL.ViewModels
{
    /// <summary>
    /// An object that contains the presentation data
    /// for a given Category.
    /// </summary>
    public class CategoryViewModel : DataModelSingle<Category>, IDataErrorInfo
    {
        #region Construction

        /// <summary>
        /// Builds a CategoryViewModel object.
        /// </summary>
        /// <param name="eventAggregator">The global event object.</param>
        /// <param name="category">The category/folder object to adapt.</param>
        public CategoryViewModel(IEventAggregator eventAggregator, Category category)
            : base(eventAggregator, category)
        {
            // A category is passed in ready-made, so there is nothing to fetch and the model
            // starts Active.
            this.State = ModelState.Active;
        }

        #endregion Construction

        #region Properties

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

        private bool _selected;
        /// <summary>
        /// A plain flag: changing it raises no PropertyChanged.
        /// </summary>
        public virtual bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
            }
        }

        #endregion Properties

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                string result = String.Empty;
                // Requires the Category to implement IDataErrorInfo; otherwise the cast gives null
                // and the indexer throws.
                result = (Item as IDataErrorInfo)[columnName];
                // Runs on every validation query so WPF re-queries CanExecute, letting commands
                // follow the changed validity.
                CommandManager.InvalidateRequerySuggested();
                return result;
            }
        }

        public string Error
        {
            get { return(Item as IDataErrorInfo).Error; }
        }

        #endregion IDataErrorInfo

        #region DataModel
        
        protected override bool CanSave
        {
            get { return Item.IsValid; }
        }

        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            // The using block disposes the unit of work after either the commit or the rollback.
            using (UnitOfWork unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    ICategoryRepository categoryRepository = new CategoryRepository(unitOfWork);
                    unitOfWork.BeginTransaction();
                    if (IsNewItem)
                    {
                        categoryRepository.Add(Item);
                    }
                    else
                    {
                        categoryRepository.Update(Item);
                    }
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }
            // Not reached when the save throws.
            base.Save();
        }

        protected override bool IsNewItem
        {
            // An empty Id means the category has not been stored yet, so Save adds it rather than
            // updating it.
            get { return Item.Id == Guid.Empty; }
        }
        #endregion DataModel
    }
}
