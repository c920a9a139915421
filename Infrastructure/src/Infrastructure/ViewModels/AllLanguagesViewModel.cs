/*
 * Fetches all languages on a thread-pool thread and rebuilds an observable list of
 * LanguageViewModel on the dispatcher thread. Either constructor sets State to Fetching and queues
 * the work, so Current.Container must hold an IDatabase registration first. After a successful
 * read, a delegate posted at ApplicationIdle priority refills the list, disposes the unit of work,
 * sets State to Active and raises OnLoaded. After a failed read, State becomes Invalid and
 * OnLoaded still fires.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using Infrastructure.CurrentData;
using Microsoft.Practices.Composite.Events;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace Infrastructure.ViewModels
{
    public class AllLanguagesViewModel : DataModel
    {
        private ObservableCollection<LanguageViewModel> _languages =
            new ObservableCollection<LanguageViewModel>();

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
            // If the thread pool refuses the item, State becomes Invalid at once and OnLoaded
            // never fires.
            if (!ThreadPool.QueueUserWorkItem(FetchLanguagesCallback))
            {
                State = ModelState.Invalid;
            }
        }

        public ObservableCollection<LanguageViewModel> Languages
        {
            get { return _languages; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (_languages != value)
                {
                    _languages = value;
                    OnPropertyChanged("Languages");
                }
            }
        }

        private void FetchLanguagesCallback(object state)
        {
            // These setup steps run before the try, so their exceptions are not handled here.
            var db = Current.Container.Resolve<IDatabase>();
            var unitOfWork = db.CreateUnitOfWork();
            var repository = new LanguageRepository(unitOfWork);

#pragma warning disable 618
            try
            {
                var languages = repository.All;

                // The delegate runs later on the dispatcher thread, and it disposes the unit of
                // work only after enumerating the languages. Exceptions raised inside the delegate
                // do not reach the catch below.
                Dispatcher.BeginInvoke(
                    new ThreadStart(delegate
                                        {
                                            Languages.Clear();
                                            foreach (var language in languages)
                                            {
                                                Languages.Add(new LanguageViewModel(EventAggregator, language));
                                            }
                                            unitOfWork.Dispose();
                                            State = ModelState.Active;
                                            OnLoaded(this, EventArgs.Empty);
                                        }),
                    DispatcherPriority.ApplicationIdle);
            }
#pragma warning restore 618
            catch (Exception unhandledException)
            {
                Log.Error("Failed to load Languages", unhandledException);
                // Disposed here because the success delegate, which owns disposal, was never
                // posted.
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(
                    new ThreadStart(delegate
                                        {
                                            State = ModelState.Invalid;
                                            OnLoaded(this, EventArgs.Empty);
                                        }),
                    DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
