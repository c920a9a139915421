/*
 * Adapts a Link entity for binding and saving. It starts Active, each setter writes to the entity
 * and raises PropertyChanged only when the value actually changes, and Save adds or updates the
 * link through a LinkRepository inside one transaction. On failure the transaction is rolled back
 * and the exception rethrown, so the base Save runs only after a commit.
 */
using System;
using BL.DataModels;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;
using DataStore.Repositories;
using DataStore;

namespace BL.ViewModels
{
    /// <summary>
    /// An object that contains the presentation data
    /// for a given link.
    /// </summary>
    public class LinkViewModel : DataModelSingle<Link>
    {
        #region Construction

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
            // The link is supplied to the constructor, so there is nothing to load and the model
            // is usable at once.
            State = ModelState.Active;
        }

        #endregion Construction

        #region Properties

        public Link Link { get { return Item; } }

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
                // System.Uri overloads !=, so assigning an equal Uri held in a new instance raises
                // no change.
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

        #endregion Properties

        #region DataModel
        protected override bool IsNewItem
        {
            // An empty Id means the link is not yet stored, which makes Save call Add instead of
            // Update.
            get { return Item.Id == Guid.Empty; }
        }

        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            // Disposed once the save ends, either way.
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                ILinkRepository linkRepository = new LinkRepository(unitOfWork);
                unitOfWork.BeginTransaction();
                if (IsNewItem)
                {
                    linkRepository.Add(Item);
                }
                else
                {
                    linkRepository.Update(Item);
                }
                unitOfWork.CommitTransaction();
            }
            catch (Exception)
            {
                // Rolls back before rethrowing; the finally block then disposes the unit of work.
                unitOfWork.RollbackTransaction();
                throw;
            }
            finally
            {
                unitOfWork.Dispose();
            }
            // Skipped when the save throws.
            base.Save();
        }

        protected override bool CanSave
        {
            // Saving a link is never blocked by validation.
            get { return true; }
        }

        #endregion
    }
}
