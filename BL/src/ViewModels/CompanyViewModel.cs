/*
 * Wraps one Company entity for binding: each property reads and writes straight through to the
 * wrapped Item and raises a property change only when the value differs. Save writes Item through
 * CompanyRepository inside a transaction on a fresh unit of work, rolls back and rethrows on
 * failure, and calls the base Save only after a successful commit. The IDataErrorInfo members
 * report no errors for any field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace BL.ViewModels
{
    public class CompanyViewModel : DataModelSingle<Company>, IDataErrorInfo
    {
        public CompanyViewModel(Company company)
            : base(company)
        {
            Initialize();
        }

        public CompanyViewModel(IEventAggregator eventAggregator, Company company)
            : base(eventAggregator, company)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Wrapping an existing entity makes the model Active at once; no fetch is queued.
            State = ModelState.Active;
        }
        
        public Company Company
        {
            get { return Item; }
        }

        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                // Guid compares by value, so assigning the same Id raises nothing.
                if (Item.Id != value)
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public virtual string Name
        {
            get { return Item.Name; }
            set
            {
                // String inequality compares contents, so setting an equal name from a different
                // string instance does nothing.
                if (Item.Name != value)
                {
                    Item.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public virtual CompanyType Type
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

        public virtual DateTime? Founded
        {
            get { return Item.Founded; }
            set
            {
                // Company returns Item, so this is the same check as in the other setters;
                // nullable comparison treats two nulls as equal.
                if (Company.Founded != value)
                {
                    Item.Founded = value;
                    OnPropertyChanged("Founded");
                }
            }
        }

        public virtual ICollection<Person> Employees
        {
            get { return Item.Employees; }
            set
            {
                // Collections compare by reference: a new collection with the same entries still
                // notifies, while adding to the existing one raises nothing here.
                if (Item.Employees != value)
                {
                    Item.Employees = value;
                    OnPropertyChanged("Employees");
                }
            }
        }

        public virtual String Industry
        {
            get { return Item.Industry; }
            set
            {
                if (Item.Industry != value)
                {
                    Item.Industry = value;
                    OnPropertyChanged("Industry");
                }
            }
        }

        public virtual ICollection<Link> Links
        {
            get { return Item.Links; }
            set
            {
                if (Item.Links != value)
                {
                    Item.Links = value;
                    OnPropertyChanged("Links");
                }
            }
        }

        public virtual ICollection<Address> Addresses
        {
            get { return Item.Addresses; }
            set
            {
                if (Item.Addresses != value)
                {
                    Item.Addresses = value;
                    OnPropertyChanged("Addresses");
                }
            }
        }
        
        /*
         * Database commands
         */
        protected override bool CanSave
        {
            // Always true, so this model's state never blocks a save.
            get { return true; }
        }

        /// <summary>
        /// Adds or updates Item inside its own transaction; base.Save runs only after a commit.
        /// </summary>
        public override void Save()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            // The unit of work is disposed once the save ends, either way.
            UnitOfWork unitOfWork = database.CreateUnitOfWork();

            try
            {
                var companies = new CompanyRepository(unitOfWork);

                unitOfWork.BeginTransaction();

                // SaveOrUpdate receives the same Item instance that the setters edit, so those
                // edits are what gets written.
                companies.SaveOrUpdate(Item);

                unitOfWork.CommitTransaction();
            }
            catch
            {
                unitOfWork.RollbackTransaction();
                // The original exception is rethrown after the rollback, so callers see the
                // repository or commit error.
                throw;
            }
            finally
            {
                unitOfWork.Dispose();
            }

            base.Save();
        }

        #region Implementation of IDataErrorInfo

        public string Error
        {
            // Returning null here and from the indexer means validating bindings see no error on
            // any property.
            get { return null; }
        }

        public string this[string columnName]
        {
            get { return null; }
        }

        #endregion
    }
}
