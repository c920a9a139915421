// Stand-in for Prism v2's event aggregator (Microsoft.Practices.Composite.Events and
// Presentation.Events): events are keyed by type; publishing calls every live subscriber.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        /// <summary>One instance of each event type, made on first use.</summary>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
    }

    /// <summary>Identifies one subscription, for Unsubscribe.</summary>
    public class SubscriptionToken
    {
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    /// <summary>
    /// This stub has no ThreadOption or filter overloads, so every handler runs on the thread that
    /// calls Publish, while Prism's CompositePresentationEvent can also send it to the UI thread or
    /// a background thread and can filter the payload first.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, false);
        }

        /// <summary>
        /// With keepSubscriberReferenceAlive false only a weak reference to the handler's target is
        /// kept, so a collected subscriber is dropped.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            // A null action throws NullReferenceException here, when Subscription reads
            // action.Target, unlike Prism, which throws ArgumentNullException.
            var subscription = new Subscription(action, keepSubscriberReferenceAlive);
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        /// <summary>Calls every live subscriber on the publishing thread.</summary>
        public void Publish(TPayload payload)
        {
            List<Action<TPayload>> actions = new List<Action<TPayload>>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.TryGetAction(actions));
            }
            foreach (var action in actions)
            {
                action(payload);
            }
        }

        private class Subscription
        {
            public readonly SubscriptionToken Token = new SubscriptionToken();
            private readonly Action<TPayload> _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;

            public Subscription(Action<TPayload> action, bool keepAlive)
            {
                if (keepAlive || action.Target == null)
                {
                    _strong = action;
                }
                else
                {
                    _target = new WeakReference(action.Target);
                    _method = action.Method;
                }
            }

            /// <summary>Adds the handler to the list; false once its target has been collected.</summary>
            public bool TryGetAction(List<Action<TPayload>> actions)
            {
                if (_strong != null)
                {
                    actions.Add(_strong);
                    return true;
                }
                object target = _target.Target;
                if (target == null)
                    return false;
                actions.Add((Action<TPayload>)_method.CreateDelegate(typeof(Action<TPayload>), target));
                return true;
            }
        }
    }
}
