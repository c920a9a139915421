/*
 * Wraps one Company for data binding and saves it. Each property reads and writes the wrapped Item
 * and raises a change notification only when the new value differs from the stored one. Both
 * constructors set the state to Active. Save writes the Item inside its own transaction on a fresh
 * unit of work, and then calls the base Save.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Presentation;
using DataStore.Domain;
using System.Diagnostics.Contracts;
using Microsoft.Practices.Composite.Events;
using DataStore;
using DataStore.Repositories;

namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Wraps one Company for binding; there is no validation, so it can always be saved.
    /// </summary>
    public class CompanyViewModel : DataModelSingle<Company>, System.ComponentModel.IDataErrorInfo
    {
        #region Constructors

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

        #endregion

        #region Private methods

        /// <summary>
        /// Both constructors end here, so every instance starts in the Active state whichever
        /// constructor is used.
        /// </summary>
        private void Initialize()
        {
            State = ModelState.Active;
        }

        #endregion

        #region Public members

        /// <summary>
        /// This returns the wrapped Item itself, so changes made directly on it raise no
        /// notification from this view model.
        /// </summary>
        public Company Company
        {
            get { return Item; }
        }

        #endregion

        #region Company Properties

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

        public virtual string Name
        {
            get { return Item.Name; }
            set
            {
                // The string != operator compares contents, so assigning an equal string raises
                // nothing, while null and an empty string count as different values.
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
            // Reads through the Company property, which returns the same Item.
            get { return Company.Founded; }
            set
            {
                // Two nulls compare equal, but null against a date counts as a change.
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
                // Collections are compared by reference, so a distinct collection with the same
                // elements still notifies, while adding to the current collection raises nothing
                // here.
                if (Item.Employees != value)
                {
                    Item.Employees = value;
                    OnPropertyChanged("Employees");
                }
            }
        }

        public virtual string Industry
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

        #endregion

        protected override bool CanSave
        {
            // Always true, because Error and the indexer below never report a problem.
            get { return true; }
        }

        /// <summary>
        ///  Saves the current item, creating a new transaction according to the
        /// current state.
        /// </summary>
        public override void Save()
        {
            // Saving expects an event aggregator to have been set through the base.
            Contract.Requires(EventAggregator != null);

            // The database is resolved from the application container on every save, and the using
            // block disposes the unit of work on both commit and failure.
            using (UnitOfWork unitOfWork = 
                CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork())
            {
                try
                {
                    // The repository is built over this unit of work, so its write belongs to the
                    // transaction begun on the same unit.
                    IRepository<Company> companyRepository =
                        new CompanyRepository(unitOfWork);

                    unitOfWork.BeginTransaction();
                    companyRepository.SaveOrUpdate(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    // A failure is rethrown after rollback, so base.Save below runs only after a
                    // commit.
                    throw;
                }
            }

            // This runs after the unit of work has been disposed.
            base.Save();
        }

        #region IDataErrorInfo Members

        public string Error
        {
            // Null means no error under IDataErrorInfo.
            get { return null; }
        }

        public string this[string columnName]
        {
            // It returns null for every column name, so no field ever reports an error.
            get { return null; }
        }

        #endregion
    }
}
