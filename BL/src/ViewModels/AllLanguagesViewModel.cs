/*
 * Fetches the languages returned by LanguageRepository.All on a thread-pool thread and exposes
 * them as a bindable collection of LanguageViewModel wrappers. Construction marks the model
 * Fetching and queues a single fetch through the private refresh method. The worker posts to the
 * dispatcher at ApplicationIdle priority to refill the collection, dispose the unit of work, set
 * Active and raise OnLoaded. Failure disposes the unit of work and posts Invalid, with OnLoaded
 * raised on that path as well.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BL.DataModels;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace BL.ViewModels
{
    public class AllLanguagesViewModel : DataModel
    {
        private ObservableCollection<LanguageViewModel> _languages = new ObservableCollection<LanguageViewModel>();

        public AllLanguagesViewModel()
        {
            Initialize();
        }

        public AllLanguagesViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Initialize();
        }

        private void Initialize()
        {
            State = ModelState.Fetching;
            RefreshCategories();
        }

        private void RefreshCategories()
        {
            if (!ThreadPool.QueueUserWorkItem(FetchLanguagesCallback))
            {
                State = ModelState.Invalid;
            }
        }

        public ObservableCollection<LanguageViewModel> Languages
        {
            get { return _languages; }
            // Notifies only for a different instance; the fetch reuses the existing collection by
            // clearing and refilling it.
            set
            {
                if (_languages != value)
                {
                    _languages = value;
                    OnPropertyChanged("Languages");
                }
            }
        }

        private void FetchLanguagesCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            var languages = new LanguageRepository(unitOfWork);

            try
            {
                var tmpLanguages = languages.All;
                // The delegate runs later on the UI thread at idle priority; the unit of work it
                // disposes stays open until then.
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    Languages.Clear();
                    foreach (var language in tmpLanguages)
                    {
                        Languages.Add(new LanguageViewModel(EventAggregator, language));
                    }

                    unitOfWork.Dispose();
                    State = ModelState.Active;
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
            catch (Exception)
            {
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    State = ModelState.Invalid;
                    OnLoaded(this, EventArgs.Empty);
                }), DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
