/*
 * Wraps a Condition domain object for binding and persists it through a ConditionRepository. Save
 * and Delete each resolve the database from the CurrentData container, run one repository call
 * inside a transaction, and roll back and rethrow on failure. Updated is raised and then the base
 * method runs, but only after a commit succeeds.
 */
using System;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;
using DataStore;
using DataStore.Repositories;

namespace Infrastructure.ViewModels
{
    public class ConditionViewModel : DataModelSingle<Condition>
    {
        /// <summary>
        /// Raised after a committed save or delete, with this view model as sender and
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler<EventArgs> Updated;
        protected virtual void OnUpdated(object sender, EventArgs e)
        {
            // Without this check, raising the event with no subscribers would throw
            // NullReferenceException.
            if (Updated != null)
                Updated(sender, e);
        }

        public ConditionViewModel(Condition item)
            : base(item)
        {
        }

        public ConditionViewModel(IEventAggregator eventAggregator, Condition item)
            : base(eventAggregator, item)
        {
        }

        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                // Setters write through to Item and notify only on a real change, so assigning the
                // current value raises no PropertyChanged.
                if (Item.Id != value)
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public virtual string Text
        {
            get { return Item.Text; }
            set
            {
                if (Item.Text != value)
                {
                    Item.Text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        public virtual float Percentage
        {
            get { return Item.Percentage; }
            set
            {
                // Exact float comparison: setting 0.5f over 0.5f is silent, but any tiny
                // difference counts as a change.
                if (Item.Percentage != value)
                {
                    Item.Percentage = value;
                    OnPropertyChanged("Percentage");
                }
            }
        }

        protected override void Delete()
        {
            // Each call opens a fresh unit of work, and the using block disposes it even when the
            // transaction throws.
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            using (UnitOfWork unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    IRepository<Condition> repository = new ConditionRepository(unitOfWork);
                    unitOfWork.BeginTransaction();
                    repository.Delete(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    // A bare throw keeps the original stack trace, and the Updated event and
                    // base.Delete below are never reached.
                    throw;
                }
            }

            OnUpdated(this, EventArgs.Empty);

            base.Delete();
        }

        protected override bool IsNewItem
        {
            // An empty Guid means no Id has been assigned to the item yet.
            get { return Item.Id == Guid.Empty; }
        }

        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            using (UnitOfWork unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    IRepository<Condition> repository = new ConditionRepository(unitOfWork);
                    unitOfWork.BeginTransaction();
                    repository.SaveOrUpdate(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }

            OnUpdated(this, EventArgs.Empty);

            base.Save();
        }
    }
}
