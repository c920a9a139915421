/*
 * Loads every category in the background and exposes the results as CategoryViewModel items.
 * Initialize marks State as Fetching before it queues the worker. The worker resolves the
 * database, reads the category repository and posts the fill to the dispatcher with BeginInvoke,
 * so it returns without waiting. The posted delegate disposes the unit of work, sets State to
 * Active and raises OnLoaded. If an exception is caught before posting, Invalid and OnLoaded are
 * posted instead, so listeners also hear about a failed load.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Unity;
using DataStore;
using DataStore.Repositories;
using DataStore.Domain;

namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Description:
    /// ViewModel that represents the "All Categories" collection of Categories
    /// </summary>
    public class AllCategoriesViewModel : DataModel
    {
        ObservableCollection<CategoryViewModel> _categories = new ObservableCollection<CategoryViewModel>();

        public AllCategoriesViewModel() { Initialize(); }
        public AllCategoriesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator) { Initialize(); }

        void Initialize()
        {
            // Fetching is set first, so bindings show the loading state before the worker runs.
            State = ModelState.Fetching;

            RefreshCategories();
        }

        void RefreshCategories()
        {
            // When queueing fails, State goes straight to Invalid and OnLoaded is not raised on
            // this path.
            if (!ThreadPool.QueueUserWorkItem(FetchCategoriesCallback))
                State = ModelState.Invalid;
        }

        /// <summary>
        /// Gets or sets the view model's collection of category instances.
        /// </summary>
        public ObservableCollection<CategoryViewModel> Categories
        {
            get
            {
                return _categories;
            }

            set
            {
                // Assigning the same instance again raises no change notification.
                if (_categories == value)
                    return;

                _categories = value;
                OnPropertyChanged("Categories");
            }
        }

        void FetchCategoriesCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();

            try
            {
                IRepository<Category> categoriesRepo = new CategoryRepository(unitOfWork);
                // This try covers only the reading and posting; exceptions raised later inside the
                // posted delegate are not caught here.
                var categories = categoriesRepo.All;

                //fill the collection on the dispatcher thread once it is idle
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    // A later fetch clears and fills whichever collection the Categories property
                    // holds at that moment.
                    _categories.Clear();

                    foreach (Category category in categories)
                    {
                        Categories.Add(new CategoryViewModel(EventAggregator,
                                                                  category));
                    }

                    unitOfWork.Dispose();
                    State = ModelState.Active;

                    // OnLoaded comes after State becomes Active, so handlers see the final state.
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to load Categories", ex);
                unitOfWork.Dispose();

                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    State = ModelState.Invalid;
                    // Loaded is also raised after a failure, once State has been set to Invalid.
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
