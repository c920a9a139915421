using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Threading;
using log4net;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Base for view models that raise property-change notifications and remember the dispatcher of
    /// the thread that built them, so work done elsewhere can be sent back to it.
    /// </summary>
    public class DataModel : INotifyPropertyChanged
    {
        protected ILog Log;
        private Dispatcher _dispatcher;
        private ModelState state;
        private PropertyChangedEventHandler _propertyChangedEvent;
        protected IEventAggregator EventAggregator { get; set; }

        public DataModel()
        {
            // Without an aggregator passed in, the one registered in the application container is
            // used.
            EventAggregator = CurrentData.Current.Container.Resolve<IEventAggregator>();
            Initialize();
        }

        public DataModel(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            Initialize();
        }

        private void Initialize()
        {
            Log = CurrentData.Current.Container.Resolve<ILog>();
            // The dispatcher is taken from the constructing thread, so a view model must be built
            // on the UI thread for later dispatches and thread checks to target it.
            _dispatcher = Dispatcher.CurrentDispatcher;
        }
        /// <summary>
        /// Gets the dispatcher for this object.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            protected set { _dispatcher = value; }
        }

        /// <summary>
        /// Gets the state of this model.
        /// </summary>
        public ModelState State
        {
            get { return state; }
            protected set
            {
                // Setting the same state again raises no notification.
                if (value != state)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (_propertyChangedEvent != null)
            {
                _propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Verifies that the current thread is UI thread
        /// and asserts if not.
        /// </summary>
        [Conditional("DEBUG")]
        protected void VerifyCalledOnUIThread()
        {
            // The call is kept only in debug builds, which define DEBUG.
            Debug.Assert(Dispatcher.CurrentDispatcher == _dispatcher, "Call must be made on UI thread.");
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChangedEvent += value; }
            remove { _propertyChangedEvent -= value; }
        }

        public virtual event EventHandler<EventArgs> Loaded;
        

        /// <summary>
        /// The sender is passed through as given rather than always being this object.
        /// </summary>
        protected void OnLoaded(object sender, EventArgs e)
        {
            if (Loaded != null)
            {
                Loaded(sender, e);
            }
        }

        #endregion
    }
}
