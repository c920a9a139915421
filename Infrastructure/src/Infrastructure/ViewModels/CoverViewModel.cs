/*
 * Exposes a cover entity's fields for editing and saves the cover through a transactional unit of
 * work. Each setter writes to the wrapped entity and raises PropertyChanged only when the value
 * changes. Save commits the entity with SaveOrUpdate, and on any failure it rolls back and
 * rethrows. Only after a successful commit does it call the base Save, which publishes a saved
 * event only if this object is a CatalogItemViewModel.
 */
using System;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace Infrastructure.ViewModels
{
    public class CoverViewModel : DataModelSingle<Cover>
    {
        /// <summary>
        /// This constructor leaves the event aggregator to the base, which resolves one from the
        /// container.
        /// </summary>
        public CoverViewModel(Cover cover) : base(cover)
        {
        }

        public CoverViewModel(IEventAggregator eventAggregator, Cover cover) : base(eventAggregator, cover)
        {
        }

        public Cover Cover
        {
            get
            {
                return Item;
            }
        }

        public Guid Id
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

        public LinkViewModel Path
        {
            get
            {
                // A new LinkViewModel is built on every read, so each caller gets its own wrapper.
                // A change made through that wrapper is raised again here as a Path change.
                var viewModel = new LinkViewModel(EventAggregator, Item.Path);
                viewModel.PropertyChanged += (sender, e) => OnPropertyChanged("Path");
                return viewModel;
            }
            set
            {
                // The setter reads value.Link, so value must not be null. A null value throws
                // before anything is changed.
                if (!ReferenceEquals(Item.Path,value.Link))
                {
                    Item.Path = value.Link;
                    OnPropertyChanged("Path");
                }
            }
        }

        public CoverType Type
        {
            get { return Item.Type; }
            set
            {
                if (Item.Type != value)
                {
                    Item.Type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        public CoverSize Size
        {
            get { return Item.Size; }
            set
            {
                if (Item.Size != value)
                {
                    Item.Size = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        public string Description
        {
            get { return Item.Description; }
            set
            {
                if(Item.Description != value)
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");    
                }
            }
        }

        public bool IsDefault
        {
            get { return Item.IsDefault; }
            set
            {
                if (Item.IsDefault != value)
                {
                    Item.IsDefault = value;
                    OnPropertyChanged("IsDefault");    
                }
            }
        }

        protected override bool IsNewItem
        {
            // An empty Guid is taken as the mark of a cover that has no id yet. For example, a
            // cover whose Id is Guid.Empty counts as new.
            get { return Id == Guid.Empty; }
        }

        public override void Save()
        {
            // Saving is expected on the UI thread; the check runs only in debug builds.
            VerifyCalledOnUIThread();
            var database = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    var repository = new CoverRepository(unitOfWork);
                    // The repository works through this same unit of work, so the transaction
                    // covers exactly the SaveOrUpdate call.
                    unitOfWork.BeginTransaction();
                    repository.SaveOrUpdate(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    // Rolling back and rethrowing skips base.Save, so no saved event is published
                    // for a failed write. The using block still disposes the unit of work.
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }
            base.Save();
        }

        protected override bool CanSave
        {
            // Saving is always enabled for covers, whatever their field values.
            get { return true; }
        }
    }
}
