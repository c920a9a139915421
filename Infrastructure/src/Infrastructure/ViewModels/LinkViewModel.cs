/*
 * Wraps one Link for editing and saving. Its properties pass through to the entity and notify only
 * when the value actually changes. Both constructors set State to Active. Save writes the link in
 * a database transaction and calls the base Save only after the commit succeeds. Validation always
 * reports no errors, and CanSave is always true, so saving is never blocked.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Composite.Events;
using Infrastructure.CurrentData;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using System.Diagnostics.Contracts;

namespace Infrastructure.ViewModels
{
    public class LinkViewModel : DataModelSingle<Link>, IDataErrorInfo
    {
        /// <summary>
        /// This constructor takes no event aggregator, but Save requires one.
        /// </summary>
        public LinkViewModel(Link link)
            : base(link)
        {
            Initialize(link);
        }

        public LinkViewModel(IEventAggregator eventAggregator, Link link)
            : base(eventAggregator, link)
        {
            Initialize(link);
        }

        private void Initialize(Link link)
        {
            // The link parameter is not used; only State is set.
            State = ModelState.Active;
        }

        public Link Link
        {
            get { return Item; }
        }

        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                if (Item.Id != value)
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public virtual Uri Uri
        {
            get { return Item.Uri; }
            set
            {
                // Uri's inequality operator compares the URIs themselves, not the references, so
                // assigning an equal URI raises no notification.
                if (Item.Uri != value)
                {
                    Item.Uri = value;
                    OnPropertyChanged("Uri");
                }
            }
        }

        public virtual string Description
        {
            get { return Item.Description; }
            set
            {
                if (Item.Description != value)
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public virtual LinkType Location
        {
            get { return Item.Location; }
            set
            {
                if (Item.Location != value)
                {
                    Item.Location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        protected override bool IsNewItem
        {
            // An Id of Guid.Empty marks a link that has not been stored yet.
            get { return Item.Id == Guid.Empty; }
        }

        public override void Save()
        {
            // Save requires an event aggregator, so a wrapper built with the single-argument
            // constructor needs one supplied some other way before saving.
            Contract.Requires(EventAggregator != null);

            var db = Current.Container.Resolve<IDatabase>();

            using (var uow = db.CreateUnitOfWork())
            {
                try
                {
                    IRepository<Link> repository = new LinkRepository(uow);

                    // Synced with datastore
                    uow.BeginTransaction();

                    repository.SaveOrUpdate(Item);

                    uow.CommitTransaction();
                }
                catch (Exception)
                {
                    // The rollback runs before the exception is rethrown, so base.Save does not
                    // run after a failed write.
                    uow.RollbackTransaction();
                    throw;
                }
            }

            base.Save();
        }

        protected override bool CanSave
        {
            get { return true; }
        }

        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            // A null message means no error for any column.
            get { return null; }
        }

        public string Error
        {
            get { return null; }
        }

        #endregion

    }
}
