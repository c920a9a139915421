/*
 * Loads all publishing formats on a thread-pool thread into one observable collection of
 * PublishingFormatViewModel items. The constructor triggers the first load, and Refresh can repeat
 * it. Each run clears the same collection and refills it on the Dispatcher thread, then disposes
 * the unit of work and sets State to Active. A failure sets State to Invalid. No loaded event is
 * raised, so observers follow State or the collection's own change notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using BL.DataModels;
using Microsoft.Practices.Composite.Events;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using System.Windows.Threading;

namespace BL.ViewModels
{
    public class AllPublishingFormatsViewModel : DataModel
    {
        readonly ObservableCollection<PublishingFormatViewModel> _publishingFormats = new ObservableCollection<PublishingFormatViewModel>();

        public AllPublishingFormatsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
                Refresh();
        }

        public void Refresh()
        {
            // When queuing fails, State is set to Invalid on the calling thread, and the
            // collection keeps its previous contents.
            if (!ThreadPool.QueueUserWorkItem(FetchCallback))
                State = ModelState.Invalid;
        }

        private void FetchCallback(object state)
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

            var unitOfWork = database.CreateUnitOfWork();
            PublishingFormatRepository repository;
            try
            {
                repository = new PublishingFormatRepository(unitOfWork);
                var publishingFormats = repository.All;
                // The results are enumerated inside this delegate, so the unit of work is disposed
                // only after every item has been wrapped.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) delegate
                {
                    _publishingFormats.Clear();
                    foreach (var author in publishingFormats)
                    {
                        _publishingFormats.Add(new PublishingFormatViewModel(EventAggregator, author));
                    }
                    unitOfWork.Dispose();
                    State = ModelState.Active;
                });
            }
            catch (Exception)
            {
                // Disposal happens on the worker thread here, while the Invalid state is posted to
                // the Dispatcher thread.
                unitOfWork.Dispose();
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart) (() => State = ModelState.Invalid));
            }
        }

        public ObservableCollection<PublishingFormatViewModel> PublishingFormats { get { return _publishingFormats; } }
    }
}
