/*
 * Wraps a PublishingFormat domain object for binding and persists it through a
 * PublishingFormatRepository. Save and Delete each open their own unit of work from the
 * container-resolved database, make one repository call in a transaction, and roll back and
 * rethrow on failure. Updated fires and then the base method runs, only after a commit.
 */
using System;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;
using DataStore;
using DataStore.Repositories;

namespace Infrastructure.ViewModels
{
    public class PublishingFormatViewModel : DataModelSingle<PublishingFormat>
    {
        public event EventHandler<EventArgs> Updated;
        protected virtual void OnUpdated(object sender, EventArgs e)
        {
            if (Updated != null)
                Updated(sender, e);
        }

        public PublishingFormatViewModel(PublishingFormat item)
            : base(item)
        {
        }

        public PublishingFormatViewModel(IEventAggregator eventAggregator, PublishingFormat item)
            : base(eventAggregator, item)
        {
        }

        public Guid Id
        {
            get { return Item.Id; }
            set
            {
                // Unlike the setters in ConditionViewModel, these assign and notify
                // unconditionally, so setting an equal value still raises PropertyChanged.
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

        public virtual ImageLink Icon
        {
            get { return Item.Icon; }
            set
            {
                // Only Icon is virtual here, so it is the one property a subclass can override.
                Item.Icon = value;
                OnPropertyChanged("Icon");
            }
        }

        protected override void Delete()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            // The using block disposes the unit of work whether the transaction commits or throws.
            using (UnitOfWork unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    IRepository<PublishingFormat> repository = new PublishingFormatRepository(unitOfWork);
                    unitOfWork.BeginTransaction();
                    repository.Delete(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    // Rethrowing skips the Updated event and base.Delete, so listeners never hear
                    // about a failed delete.
                    throw;
                }
            }

            OnUpdated(this, EventArgs.Empty);

            base.Delete();
        }

        protected override bool IsNewItem
        {
            // An empty Guid means no Id has been assigned yet, so the item is reported as new.
            get { return Item.Id == Guid.Empty; }
        }

        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            using (UnitOfWork unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    IRepository<PublishingFormat> repository = new PublishingFormatRepository(unitOfWork);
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

            // Reached only once CommitTransaction has returned, so subscribers react to stored
            // state; base.Save runs afterwards.
            OnUpdated(this, EventArgs.Empty);

            base.Save();
        }
    }
}
