/*
 * Loads every condition on a thread-pool thread and shows each one as a ConditionViewModel in one
 * observable collection. The constructor starts the first load, and Refresh repeats it. Each run
 * clears and refills the same collection instance, so bindings to Conditions stay attached. The
 * repository is read on the worker thread, but the results are wrapped, the unit of work disposed
 * and State set on the Dispatcher thread.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading;
using BL.DataModels;
using Microsoft.Practices.Composite.Events;
using DataStore;
using DataStore.Repositories;
using System.Windows.Threading;

namespace BL.ViewModels
{
    public class AllConditionsViewModel : DataModel
    {
        private readonly ObservableCollection<ConditionViewModel> _conditions = new ObservableCollection<ConditionViewModel>();

        public AllConditionsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Refresh();
        }

        public void Refresh()
        {
            // A false return means the callback was never queued. State is then set to Invalid
            // right away, and no fetch happens.
            if (!ThreadPool.QueueUserWorkItem(FetchCallback))
                State = ModelState.Invalid;
        }

        private void FetchCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

            var unitOfWork = database.CreateUnitOfWork();
            ConditionRepository repository;
            try
            {
                repository = new ConditionRepository(unitOfWork);
                var conditions = repository.All;
                // BeginInvoke returns without waiting, so the worker thread finishes while the
                // unit of work is still open for the enumeration below.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) delegate
                {
                    _conditions.Clear();
                    foreach (var condition in conditions)
                    {
                        _conditions.Add(new ConditionViewModel(EventAggregator, condition));
                    }
                    unitOfWork.Dispose();
                    State = ModelState.Active;
                });
            }
            catch (Exception)
            {
                // Reached when creating the repository, reading All or queuing the dispatcher call
                // throws. State becomes Invalid on the Dispatcher thread, like the success path.
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) (() => State = ModelState.Invalid));
            }
        }

        public ObservableCollection<ConditionViewModel> Conditions { get { return _conditions; } }
    }
}
