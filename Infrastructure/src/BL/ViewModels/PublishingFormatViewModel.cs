/*
 * Wraps a PublishingFormat for binding, saving and deleting, and declares its own Updated event.
 * Save and Delete each open a fresh unit of work, run one transaction, and dispose it in finally.
 * After a successful commit they raise Updated and only then call the base implementation. When
 * the commit fails, the rollback runs and the exception propagates, so neither Updated nor the
 * base call happens.
 */
using System;
using BL.DataModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using BL;

namespace BL.ViewModels
{
	public class PublishingFormatViewModel : DataModelSingle<PublishingFormat>
	{
        #region Event handling

        /// <summary>
        /// Event for notification when item has been changed.
        /// </summary>
        public event EventHandler<EventArgs> Updated;

        /// <summary>
        /// Raised by Save and Delete after their commits, with this view model as sender.
        /// </summary>
        protected virtual void OnUpdated(object sender, EventArgs e)
        {
            if (Updated != null)
            {
                Updated(sender, e);
            }
        }

        #endregion

		public PublishingFormatViewModel(PublishingFormat item) : base(item)
		{
		}

		public PublishingFormatViewModel(IEventAggregator eventAggregator, PublishingFormat item) : base(eventAggregator, item)
		{
		}

		public Guid Id
		{
			get { return Item.Id; }
			// Raises PropertyChanged on every assignment, even when the value is unchanged.
			set
			{
				Item.Id = value;
				OnPropertyChanged("Id");
			}
		}

		public string Text
		{
			get { return Item.Text; }
			set
			{
				Item.Text = value;
				OnPropertyChanged("Text");
			}
		}

		/// <summary>
		/// Virtual, unlike Id and Text, so subclasses can replace how the icon is read or stored.
		/// </summary>
		public virtual ImageLink Icon
		{
			get { return Item.Icon; }
			set
			{
				Item.Icon = value;
				OnPropertyChanged("Icon");
			}
		}

		/// <summary>
		/// Deletes the item in its own transaction. Updated is raised before base.Delete, so
		/// handlers run while the base has not yet processed the deletion.
		/// </summary>
		protected override void Delete()
		{
			IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

			var uow = database.CreateUnitOfWork();
			var repository = new PublishingFormatRepository(uow);
			try
			{
				uow.BeginTransaction();
				repository.Delete(Item);
				uow.CommitTransaction();
			}
			catch
			{
				uow.RollbackTransaction();
				throw;
			}
			finally
			{
				uow.Dispose();
			}

			OnUpdated(this, EventArgs.Empty);

			base.Delete();
		}

		/// <summary>
		/// A format with Id equal to Guid.Empty counts as new.
		/// </summary>
		protected override bool IsNewItem { get { return Item.Id == Guid.Empty; } }

		public override void Save()
		{
			IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

			var uow = database.CreateUnitOfWork();
			var repository = new PublishingFormatRepository(uow);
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
			finally
			{
				uow.Dispose();
			}

			// Reached only after CommitTransaction succeeded, because any failure rethrows from
			// the catch above.
			OnUpdated(this, EventArgs.Empty);

			base.Save();
		}
	}
}
