/*
 * Base class for the view models. It captures the dispatcher of the constructing thread, which
 * subclasses use to post work back, and holds the event aggregator. It also provides a State that
 * raises PropertyChanged only on a real change, and a Loaded event raised through OnLoaded. The
 * parameterless constructor resolves the aggregator from the application container instead of
 * taking it as an argument.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Windows;
using DataStore.Domain;

namespace BL.ViewModels {
	public class DataModel : INotifyPropertyChanged {
		Dispatcher dispatcher;
		DataModels.ModelState state;
		PropertyChangedEventHandler propertyChangedEvent;

		protected IEventAggregator EventAggregator { get; set; }

		public DataModel() {
			// Dispatcher.CurrentDispatcher belongs to the calling thread, so a model must be
			// constructed on the UI thread for its posted work to reach that thread.
			dispatcher = Dispatcher.CurrentDispatcher;
			EventAggregator = CurrentData.Current.Container.Resolve<IEventAggregator>();
		}

		public DataModel(IEventAggregator eventAggregator) {
			dispatcher = Dispatcher.CurrentDispatcher;
			EventAggregator = eventAggregator;
		}

		public Dispatcher Dispatcher {
			get { return dispatcher; }
			protected set { dispatcher = value; }
		}

		public DataModels.ModelState State {
			get { return state; }
			protected set {
				if (value != state) {
					state = value;
					OnPropertyChanged("State");
				}
			}
		}

		protected void OnPropertyChanged(string propertyName) {
			if (propertyChangedEvent != null) {
				propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged {
			add { propertyChangedEvent += value; }
			remove { propertyChangedEvent -= value; }
		}

		#endregion

		/// <summary>
		/// Only compiled in debug builds, which define DEBUG; the assertion compares the calling
		/// thread's dispatcher with the one captured at construction.
		/// </summary>
		[Conditional("DEBUG")]
		protected void VerifyCalledOnUIThread() {
			Debug.Assert(Dispatcher.CurrentDispatcher == dispatcher, "Call must be made on UI thread.");
		}

		#region Loaded (event)

		EventHandler<EventArgs> loadedEvent;

		public virtual event EventHandler<EventArgs> Loaded {
			// Synchronized locks the instance while subscribing or unsubscribing, so concurrent
			// handler changes do not lose one another.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { loadedEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { loadedEvent -= value; }
		}

		protected void OnLoaded(object sender, EventArgs e) {
			// With no subscribers the call does nothing.
			if (loadedEvent != null) {
				loadedEvent(sender, e);
			}
		}

		#endregion
	}
}
