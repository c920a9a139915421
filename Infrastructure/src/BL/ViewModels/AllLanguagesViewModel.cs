/*
 * Loads every language into an observable collection of language view models. Construction sets
 * the state to Fetching and queues a thread-pool fetch. The callback reads the languages and
 * queues a dispatcher delegate that refills the collection, disposes the unit of work, sets the
 * state Active and raises Loaded.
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
  public class AllLanguagesViewModel : DataModel {
    /// <summary> This holds the internal value of the property <see cref="Languages" />.
    /// </summary>
    private ObservableCollection<LanguageViewModel> _languages = new ObservableCollection<LanguageViewModel>();

    public AllLanguagesViewModel() {
      Initialize();
    }

    public AllLanguagesViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator) {
      Initialize();
    }

    private void Initialize() {
      State = ModelState.Fetching;
      RefreshCategories();
    }

    private void RefreshCategories() {
			if (!ThreadPool.QueueUserWorkItem(FetchLanguagesCallback))
      {
        State = ModelState.Invalid;
      }
    }

    public ObservableCollection<LanguageViewModel> Languages {
      get {
        return _languages;
      }
      set {
        if (_languages != value) {
          _languages = value;
          OnPropertyChanged("Languages");
        }
      }
    }

    private void FetchLanguagesCallback(object state)
    {
			var db = CurrentData.Current.Container.Resolve<IDatabase>();
			var unitOfWork = db.CreateUnitOfWork();
			// The repository is built before the try, so a failure while creating it is not
			// handled by the catch.
			var repository = new LanguageRepository(unitOfWork);
			try
			{
				var languages = repository.All;

				#region Inject the results on the Dispatcher
				// BeginInvoke returns without waiting, so the catch covers only the work on the
				// pool thread; anything the delegate throws is raised on the dispatcher instead.
				// The unit of work stays open until the queued delegate has walked the languages.
				Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate
				{
					Languages.Clear();
					foreach (var language in languages)
					{
						Languages.Add(new LanguageViewModel(EventAggregator, language));
					}
					unitOfWork.Dispose();
					State = ModelState.Active;
					OnLoaded(this, EventArgs.Empty);
				});
				#endregion
			}
			catch (Exception)
			{
				unitOfWork.Dispose();
				Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (ThreadStart)delegate
				{
					// Loaded is raised on failure as well, so listeners stop waiting either way.
					State = ModelState.Invalid;
					OnLoaded(this, EventArgs.Empty);
				});
			}
    }

  }
  
}
