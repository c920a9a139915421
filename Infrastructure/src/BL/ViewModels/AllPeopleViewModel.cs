/*
 * Keeps a collection of person view models filled from the database on a thread-pool thread. The
 * constructor starts the fetch. The callback reads all people through a repository and, on the
 * dispatcher, replaces the collection's contents, disposes the unit of work and sets the state
 * Active, or Invalid if anything fails. No Loaded notification is raised on either path.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using BL.CurrentData;
using BL.DataModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace BL.ViewModels
{
  public class AllPeopleViewModel : DataModel {

    private readonly ObservableCollection<PersonViewModel> _people = new ObservableCollection<PersonViewModel>();
				
    public AllPeopleViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator) {

        // State is not set before queuing, so it keeps whatever value the base gives it until the
        // fetch finishes.
        RefreshPeople();
    }

    /// <summary>
    /// Each run clears and refills the same collection instance, so bindings to People keep
    /// working, and People needs no setter.
    /// </summary>
    public void RefreshPeople() {
			if (!ThreadPool.QueueUserWorkItem(FetchPeopleCallback))
			{
				State = ModelState.Invalid;
			}
		}

    private void FetchPeopleCallback(object state)
    {
			var db = CurrentData.Current.Container.Resolve<IDatabase>();
			var unitOfWork = db.CreateUnitOfWork();
			try
			{
				var repository = new PersonRepository(unitOfWork);
				var people = repository.All;

				//wrap all people to viewmodels and inject to the collection on the dispatcher; Invoke
				//waits for it, so a failure there reaches the catch below
				Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (ThreadStart) delegate
				{
					_people.Clear();
					foreach (var person in people) {
						_people.Add(new PersonViewModel(EventAggregator, person));
					}
					// Disposal stays after the loop because the people are enumerated inside this
					// delegate.
					unitOfWork.Dispose();
					State = ModelState.Active;
				});
			}
			catch (Exception)
			{
				unitOfWork.Dispose();
				Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart) delegate
				{
					State = ModelState.Invalid;
				});
			}
    }

    public ObservableCollection<PersonViewModel> People
    {
      get { return _people; }
    }
  }
}
