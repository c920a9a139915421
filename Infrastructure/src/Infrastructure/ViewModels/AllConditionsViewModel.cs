/*
 * Loads every Condition on a thread-pool thread and wraps each one in a ConditionViewModel. The
 * collection is rebuilt on the dispatcher at ApplicationIdle priority, because WPF lets only the
 * dispatcher thread change a bound ObservableCollection. The constructor starts the first load,
 * and Refresh can repeat it. On success, State becomes Active. On failure, the error is logged and
 * State becomes Invalid.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Same background-load pattern as the links list; Loaded is raised once the conditions are in.
    /// </summary>
    public class AllConditionsViewModel : DataModel
    {
        /// <summary>
        /// Readonly, so bindings keep this one instance. Refresh clears and refills it instead of
        /// replacing it.
        /// </summary>
        readonly ObservableCollection<ConditionViewModel> _conditions = new ObservableCollection<ConditionViewModel>();

        #region Constructors

        public AllConditionsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Refresh();
        }
        #endregion

        #region Methods

        public void Refresh()
        {
            // The work item is only queued here. If the thread pool does not accept it, the model
            // becomes Invalid at once.
            if (!ThreadPool.QueueUserWorkItem(FetchCallback))
            {
                State = ModelState.Invalid;
            }
        }

        private void FetchCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                IRepository<Condition> repository = new ConditionRepository(unitOfWork);
                var conditions = repository.All;
                // The catch below covers only the work done on the pool thread. An exception
                // inside this delegate happens later on the dispatcher and is not handled here.
                Dispatcher.BeginInvoke(
                    new ThreadStart(
                    delegate
                    {
                        _conditions.Clear();
                        foreach (Condition condition in conditions)
                        {
                            _conditions.Add(new ConditionViewModel(EventAggregator, condition));
                        }
                        // The unit of work is disposed only after the loop has read the
                        // repository's results, so they are read while it is still open.
                        unitOfWork.Dispose();
                        State = ModelState.Active;
                        OnLoaded(this, EventArgs.Empty);
                    }
                        ),
                    DispatcherPriority.ApplicationIdle
                    );
            }
            catch (Exception ex)
            {
                Log.Error("Failed to load Conditions", ex);
                unitOfWork.Dispose();
                // Only State is set on this path, from the dispatcher like the success path.
                // Loaded is not raised here.
                Dispatcher.BeginInvoke(new ThreadStart(delegate { State = ModelState.Invalid; }), DispatcherPriority.ApplicationIdle);
            }
        }

        #endregion



        /// <summary>
        /// The loaded conditions; it is the same collection instance that Refresh refills.
        /// </summary>
        public ObservableCollection<ConditionViewModel> Conditions
        {
            get
            {
                return _conditions;
            }
        }
    }
}
