/*
 * Wraps a Condition entity for binding and saves or deletes it, each time in its own unit of work
 * and transaction. After a successful save or delete it raises its own Updated event and then
 * calls the base implementation. A failure rolls back, disposes the unit of work and rethrows, so
 * neither Updated nor the base call runs.
 */
using System;
using BL.CurrentData;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace BL.ViewModels {
  public class ConditionViewModel : DataModelSingle<Condition> {
      
    public event EventHandler<EventArgs> Updated;

    /// <summary>
    /// The null check matters because invoking an event with no subscribers would throw.
    /// </summary>
    protected virtual void OnUpdated(object sender, EventArgs e) {
      if (Updated != null) {
        Updated(sender, e);
      }
    }

    public ConditionViewModel(Condition item)
      : base(item) {
    }

    public ConditionViewModel(IEventAggregator eventAggregator, Condition item)
      : base(eventAggregator, item) {
    }

    public virtual System.Guid Id {
      get {
        return Item.Id;
      }
      set {
        if (Item.Id != value) {
          Item.Id = value;
          OnPropertyChanged("Id");
        }
      }
    }

    public virtual string Text {
      get {
        return Item.Text;
      }
      set {
        if (Item.Text != value) {
          Item.Text = value;
          OnPropertyChanged("Text");
        }
      }
    }

    public virtual float Percentage {
      get {
        return Item.Percentage;
      }
      set {
        // The float comparison is exact, so even a tiny difference, such as 0.5 against 0.50001,
        // counts as a change and raises PropertyChanged.
        if (Item.Percentage != value) {
          Item.Percentage = value;
          OnPropertyChanged("Percentage");
        }
      }
    }


    protected override void Delete() {
      var database = CurrentData.Current.Container.Resolve<IDatabase>();
      var unitOfWork = database.CreateUnitOfWork();
      try {
        IRepository<Condition> repository = new ConditionRepository(unitOfWork);
        unitOfWork.BeginTransaction();
        repository.Delete(Item);
        unitOfWork.CommitTransaction();
      }
      catch {
        unitOfWork.RollbackTransaction();
        throw;
      }
      finally {
        unitOfWork.Dispose();
      }
      // Updated is raised before base.Delete, so subscribers hear of the deletion before the base
      // handling runs.
      OnUpdated(this, EventArgs.Empty);
      base.Delete();
    }

    protected override bool IsNewItem {
      // An Id equal to Guid.Empty, the value an unset Guid holds, marks the item as new.
      get { return Item.Id == Guid.Empty; }
    }

    public override void Save() {
      var database = CurrentData.Current.Container.Resolve<IDatabase>();
      var unitOfWork = database.CreateUnitOfWork();
      try {
        IRepository<Condition> repository = new ConditionRepository(unitOfWork);
        unitOfWork.BeginTransaction();
        repository.SaveOrUpdate(Item);
        unitOfWork.CommitTransaction();
      }
      catch {
        unitOfWork.RollbackTransaction();
        throw;
      }
      finally {
        unitOfWork.Dispose();
      }
      OnUpdated(this,EventArgs.Empty);
      base.Save();
    }
  }
}
