/*
 * Base model that records the dispatcher of the thread that built it, tracks a ModelState, and
 * raises PropertyChanged and Loaded through its own delegate fields. Subclasses change State or
 * call OnLoaded, and handlers then run synchronously on the calling thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Threading;

namespace BL.DataModels
{
    public class DataModel : INotifyPropertyChanged
    {
        private Dispatcher dispatcher;

        /// <summary>
        /// CurrentDispatcher belongs to the constructing thread, so a model built on the UI thread
        /// keeps that thread's dispatcher.
        /// </summary>
        public DataModel()
        {
            this.dispatcher = Dispatcher.CurrentDispatcher;
        }

        public Dispatcher Dispatcher
        {
            get { return this.dispatcher; }
            protected set { this.dispatcher = value; }
        }

        private ModelState state;
        public ModelState State
        {
            get { return state; }
            protected set
            {
                // Assigning the current state again raises no notification.
                if (value != this.state)
                {
                    this.state = value;
                    this.OnPropertyChanged("State");
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.propertyChangedEvent != null)
            {
                this.propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Calls are dropped at compile time unless a symbol named exactly "Debug" is defined.
        /// </summary>
        [Conditional("Debug")]
        protected void VerifyCalledOnUIThread()
        {
        }

        PropertyChangedEventHandler propertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChangedEvent += value; }
            remove { this.propertyChangedEvent -= value; }
        }

        EventHandler<EventArgs> loadedEvent;
        public event EventHandler<EventArgs> Loaded
        {
            add { this.loadedEvent += value; }
            remove { this.loadedEvent -= value; }
        }

        /// <summary>
        /// The caller's sender is forwarded unchanged, not replaced by this model.
        /// </summary>
        protected void OnLoaded(object sender, EventArgs e)
        {
            if (this.loadedEvent != null)
            {
                this.loadedEvent(sender, e);
            }
        }
    }
}
