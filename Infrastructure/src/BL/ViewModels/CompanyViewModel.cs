/*
 * Wraps a Company entity for binding: each property reads from and writes to the wrapped item and
 * raises PropertyChanged only when the value changes. Save persists the item in its own unit of
 * work and transaction, rolls back and rethrows on failure, then calls the base Save. Validation
 * through IDataErrorInfo reports no error for any column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BL.CurrentData;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace BL.ViewModels
{
  public class CompanyViewModel : DataModelSingle<Company>, IDataErrorInfo
	{
    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyViewModel"/> class.
    /// </summary>
    /// <param name="company">The company.</param>
    public CompanyViewModel(Company company) 
      : base(company) {
      Initialize();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyViewModel"/> class.
    /// </summary>
    /// <param name="eventAggregator">The event aggregator.</param>
    /// <param name="company">The company.</param>
    public CompanyViewModel(IEventAggregator eventAggregator, Company company)
      : base(eventAggregator, company) {
      Initialize();
    }


    private void Initialize() {
      // The entity is already in memory, so the model is Active from construction without any
      // fetch.
      State = ModelState.Active;
    }


    public Company Company {
      get {
        return Item;
      }
    }

    public virtual System.Guid Id
    {
      get
      {
        return Item.Id;
      }
      set
      {
        // The != test makes an assignment of the current value a no-op, so no PropertyChanged is
        // raised for it.
        if (Item.Id != value)
        {
          Item.Id = value;
          OnPropertyChanged("Id");
        }
      }
    }

    public virtual string Name
    {
      get
      {
        return Item.Name;
      }
      set
      {
        if (Item.Name != value)
        {
          Item.Name = value;
          OnPropertyChanged("Name");
        }
      }
    }

    public virtual CompanyType Type
    {
      get
      {
        return Item.Type;
      }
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
      get
      {
        return Item.Founded;
      }
      set
      {
        // Company returns Item, so this compares the same value the getter reads; for the nullable
        // date, null against null counts as equal, while null against a date counts as a change.
        if (Company.Founded != value)
        {
          Item.Founded = value;
          OnPropertyChanged("Founded");
        }
      }
    }

    public virtual ICollection<Person> Employees
    {
      get
      {
        return Item.Employees;
      }
      set
      {
        // For collections != compares references, so assigning the same instance raises nothing,
        // and adding or removing elements in the existing collection never raises Employees.
        if (Item.Employees != value)
        {
          Item.Employees = value;
          OnPropertyChanged("Employees");
        }
      }
    }

    public virtual string Industry
    {
      get
      {
        return Item.Industry;
      }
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
      get
      {
        return Item.Links;
      }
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
      get
      {
        return Item.Addresses;
      }
      set
      {
        if (Item.Addresses != value)
        {
          Item.Addresses = value;
          OnPropertyChanged("Addresses");
        }
      }
    }

    /// <summary>
    /// Returns true unconditionally, so this model sets no condition of its own on saving.
    /// </summary>
    protected override bool CanSave
    {
      get { return true; }
    }

    /// <summary>
    /// Persists the object
    /// </summary>
    /// <exception cref="Exception">Rethrows the exception if persisting fails.</exception>
    public override void Save() {
        // Each save resolves the database and opens a new unit of work, used only for this call.
        var database = CurrentData.Current.Container.Resolve<IDatabase>();
        var unitOfWork = database.CreateUnitOfWork();
        try {
          var repository = new CompanyRepository(unitOfWork);
          unitOfWork.BeginTransaction();
          // SaveOrUpdate, so an edited company is updated, not inserted again.
          repository.SaveOrUpdate(Item);
          unitOfWork.CommitTransaction();
        }
        catch {
          // The transaction is rolled back before rethrowing, and finally disposes the unit of
          // work on both paths, so base.Save runs only after a successful commit.
          unitOfWork.RollbackTransaction();
          throw;
        }
        finally {
          unitOfWork.Dispose();
        }
      base.Save();
    }

    #region IDataErrorInfo Members

    public string Error {
      // Returning null means there is no error, so the object and every column always validate.
      get { return null; }
    }

    public string this[string columnName] {
      get { return null; }
    }

    #endregion
  }
}
