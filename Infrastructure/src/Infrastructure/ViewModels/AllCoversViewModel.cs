/*
 * Loads all covers on a thread-pool thread and exposes them as view models, plus front and back
 * subsets filtered by cover type. The callback reads covers through a unit of work, then rebuilds
 * the collection on the dispatcher, disposes the unit of work and sets the state Active. On
 * failure it logs, disposes and sets Invalid. Both outcomes raise change notifications and the
 * loaded event.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
  public class AllCoversViewModel : DataModel
  {
    public ObservableCollection<CoverViewModel> Covers
    {
      get { return _covers; }
    }

    public IEnumerable<CoverViewModel> FrontCovers
    {
      get
      {
        // The query is deferred, so it filters the current Covers each time it is enumerated; the
        // result is not observable itself, hence the explicit notifications after loading.
        var list = from c in Covers
                   where c.Type == CoverType.Front
                   select c;

        return list;
      }
    }

    public IEnumerable<CoverViewModel> BackCovers
    {
      get
      {
        var list = from c in Covers
                   where c.Type == CoverType.Back
                   select c;

        return list;
      }
    }

    private readonly ObservableCollection<CoverViewModel>  _covers = new ObservableCollection<CoverViewModel>();

    public AllCoversViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator)
    {
      // Fetching stays until the dispatched delegate sets Active or Invalid.
      State = ModelState.Fetching;
      RefreshCovers();
    }

    private void RefreshCovers()
    {
      bool queued = ThreadPool.QueueUserWorkItem(FetchCoversCallback);
      if (!queued)
      {
        // Rare, but it can happen, and we have to be prepared for it.
        State = ModelState.Invalid;
      }
    }

    private void FetchCoversCallback(object state) 
    {
      var database = CurrentData.Current.Container.Resolve<IDatabase>(); 
      // Not in a using block, because the dispatched delegate still enumerates the covers; each
      // path disposes it.
      var unitOfWork = database.CreateUnitOfWork();
      try
      {
        // Fetch all of the Cover instances
        IRepository<Cover> accessor = new CoverRepository(unitOfWork);
        var covers = accessor.All;
      
        // Invoke waits for the delegate, so a failure in it reaches the catch below.
        Dispatcher.Invoke(
            new ThreadStart(
                delegate
                {
                  // Clear the current Covers
                  Covers.Clear();
                  foreach (var c in covers)
                  {
                    Covers.Add(new CoverViewModel(EventAggregator, c));
                  }
                  // Close the unit of work
                  unitOfWork.Dispose();
                  State = ModelState.Active;
                  // FrontCovers and BackCovers are computed from Covers, so they need their own
                  // notifications.
                  OnPropertyChanged("Covers");
                  OnPropertyChanged("FrontCovers");
                  OnPropertyChanged("BackCovers");
                  OnLoaded(this, EventArgs.Empty);
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
      }
      catch (Exception ex)
      {
        Log.Error("Failed to load Covers", ex);
        unitOfWork.Dispose();
        // BeginInvoke does not wait, so the background thread ends without blocking on the UI.
        Dispatcher.BeginInvoke(new ThreadStart(
                                 () =>
                                 {
                                   State = ModelState.Invalid;
                                   OnLoaded(this,EventArgs.Empty);
                                   OnPropertyChanged("Covers");
                                   OnPropertyChanged("FrontCovers");
                                   OnPropertyChanged("BackCovers");
                                 }),
        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
      }
    }
  }
}
