/*
 * Adapts a Cover entity for binding: each setter writes through to the entity only when the value
 * differs, and then raises PropertyChanged. Path is exposed as a LinkViewModel around the cover's
 * Link, and changes made through that wrapper are relayed as a change of Path. Save adds or
 * updates the cover through a CoverRepository in one transaction, rolls back and rethrows on
 * failure, and calls the base Save only after a commit.
 */
using System;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;
using DataStore.Repositories;
using DataStore;
using System.Windows;

namespace BL.ViewModels
{
    /// <summary>
    /// An object that contains the presentation data
    /// for a given cover.
    /// </summary>
    public class CoverViewModel : DataModelSingle<Cover>
    {
        #region Construction

        public CoverViewModel(Cover cover)
            : base(cover)
        {
            Initialize(cover);
        }

        public CoverViewModel(IEventAggregator eventAggregator, Cover cover)
            : base(eventAggregator, cover)
        {
            Initialize(cover);
        }

        private void Initialize(Cover cover)
        {
        }

        #endregion

        #region Properties

        public Cover Cover { get { return Item; } }

        public Guid Id
        {
            get { return Item.Id; }
            set
            {
                // Equal values leave the entity untouched and raise nothing.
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
                // A new wrapper and a new subscription are made on every read, so each caller
                // edits its own wrapper over the same Link.
                LinkViewModel vm = new LinkViewModel(this.EventAggregator, Item.Path);
                // Any property change on the wrapper, such as its Uri or Description, is reported
                // as a change of Path.
                vm.PropertyChanged += (sender, e) =>
                {
                    OnPropertyChanged("Path");
                };
                return vm;
            }
            // The value must not be null, since its Link is read before any check; the cover
            // stores the Link itself, not the wrapper.
            set
            {
                // Only set if the Path has changed
                if (Item.Path != value.Link)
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
                if (Item.Description != value)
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

        #endregion Properties

        #region DataModel
        protected override bool IsNewItem
        {
            // Reads through the Id property; an empty Guid makes Save add the cover instead of
            // updating it.
            get { return Id == Guid.Empty; }
        }

        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            // Disposed once the save ends, either way.
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                ICoverRepository coverRepo = new CoverRepository(unitOfWork);
                unitOfWork.BeginTransaction();
                if (IsNewItem)
                {
                    coverRepo.Add(Item);
                }
                else
                {
                    coverRepo.Update(Item);
                }
                unitOfWork.CommitTransaction();
            }
            catch
            {
                // Rolls back, then rethrows; the finally block still disposes the unit of work.
                unitOfWork.RollbackTransaction();
                throw;
            }
            finally
            {
                unitOfWork.Dispose();
            }
            // Only reached after a successful commit.
            base.Save();
        }

        protected override bool CanSave
        {
            // No checks are made before saving a cover.
            get { return true; }
        }
        #endregion DataModel
    }
}
