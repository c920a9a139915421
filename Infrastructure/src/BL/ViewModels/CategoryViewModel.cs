/*
 * Wraps a Category for editing, validation and saving. Validation is delegated to the Category
 * itself through IDataErrorInfo. Each validation query also asks WPF to re-query command
 * availability, so commands that hook RequerySuggested, such as RelayCommand, update their enabled
 * state. Save runs in its own transaction, and base.Save runs only after the commit succeeds.
 */
using BL.DataModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using System;
using BL;
using System.Windows.Input;
using System.ComponentModel;

namespace BL.ViewModels
{
	public class CategoryViewModel : DataModelSingle<Category>, IDataErrorInfo
	{
		public CategoryViewModel(IEventAggregator eventAggregator, Category category) : base(eventAggregator, category)
		{
			// New instances start Active, because the wrapped category is already loaded.
			State = ModelState.Active;
		}

		public Category Category { get { return Item; } }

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

		private bool selected;

		/// <summary>
		/// Plain storage without change notification, so bindings do not see changes made in code.
		/// </summary>
		public virtual bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		#region IDataErrorInfo Members

		public string this[string columnName]
		{
		    get
		    {
		        string result = string.Empty;
                // Item must implement IDataErrorInfo, or this cast throws InvalidCastException.
                // The result is whatever message the Category reports for that property name.
                result = ((IDataErrorInfo)Item)[columnName];
		        // Triggers RequerySuggested after every validation lookup, so CanExecute handlers,
		        // including one that reads CanSave, run again.
		        CommandManager.InvalidateRequerySuggested();
		        return result;
		    }
		}

		public string Error { get { return ((IDataErrorInfo) Item).Error; } }

		#endregion

		/// <summary>
		/// Saving is allowed only while the Category reports itself valid.
		/// </summary>
		protected override bool CanSave { get { return Item.IsValid; } }

        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

            // The using block disposes the unit of work whether the commit succeeds or the rethrow
            // leaves the method.
            using (var uow = database.CreateUnitOfWork())
            {
            	var repository = new CategoryRepository(uow);
                try
                {
                    uow.BeginTransaction();
                    repository.SaveOrUpdate(Item);
                    uow.CommitTransaction();
                }
                catch
                {
                    uow.RollbackTransaction();
                    throw;
                }
            }
            // Skipped when the save throws, because the rethrow leaves the method first.
            base.Save();
        }

		protected override bool IsNewItem { get { return Item.Id == Guid.Empty; } }
	}
}
