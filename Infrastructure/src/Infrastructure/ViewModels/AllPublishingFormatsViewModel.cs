/*
 * Loads all publishing formats on a thread-pool thread into a fixed observable list of
 * PublishingFormatViewModel, rebuilt on the dispatcher thread. The constructor queues the first
 * load, and Refresh can queue later ones. The pool thread waits while the dispatcher clears and
 * refills the list, disposes the unit of work, sets State to Active and raises OnLoaded. On
 * failure, only State changes, to Invalid, and OnLoaded is not raised.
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
    public class AllPublishingFormatsViewModel : DataModel
    {
        private readonly ObservableCollection<PublishingFormatViewModel> _publishingFormats =
            new ObservableCollection<PublishingFormatViewModel>();

        public AllPublishingFormatsViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Refresh();
        }

        public void Refresh()
        {
            // When the item cannot be queued, State becomes Invalid straight away.
            if (!ThreadPool.QueueUserWorkItem(FetchCallback))
            {
                State = ModelState.Invalid;
            }
        }

        private void FetchCallback(object state)
        {
            var db = Current.Container.Resolve<IDatabase>();
            // These two steps come before the try, so their exceptions are not handled here.
            var unitOfWork = db.CreateUnitOfWork();

#pragma warning disable 618
            try
            {
                var repository = new PublishingFormatRepository(unitOfWork);
                var publishingFormats = repository.All;

                // Invoke waits for the delegate, so a failure in it reaches the catch below.
                Dispatcher.Invoke(
                    new ThreadStart(delegate
                                        {
                                            _publishingFormats.Clear();
                                            foreach (var publishingFormat in publishingFormats)
                                            {
                                                _publishingFormats.Add(
                                                    new PublishingFormatViewModel(EventAggregator, publishingFormat));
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
                Log.Error("Failed to load PublishingFormats", unhandledException);
                unitOfWork.Dispose();
                // Failure posts only the Invalid state, without waiting. Listeners waiting on
                // OnLoaded are not notified.
                Dispatcher.BeginInvoke(new ThreadStart(delegate { State = ModelState.Invalid; }),
                                       DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// A read-only property, so bindings keep the same collection across refreshes.
        /// </summary>
        public ObservableCollection<PublishingFormatViewModel> PublishingFormats
        {
            get { return _publishingFormats; }
        }
    }
}
