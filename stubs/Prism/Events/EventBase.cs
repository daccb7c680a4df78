// Stand-in for Prism's event base class, written for this build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Holds the subscriptions of one event and delivers a publication to each on the thread
    /// its ThreadOption names. Subscribers not kept alive are held weakly and dropped once
    /// collected.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>Context that UIThread subscriptions post to; without one they run on the publisher thread.</summary>
        internal SynchronizationContext SynchronizationContext { get; set; }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription(action, threadOption, keepSubscriberReferenceAlive);
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                var match = _subscriptions.FirstOrDefault(s => s.Matches(action));
                if (match != null) _subscriptions.Remove(match);
            }
        }

        /// <summary>Calls <paramref name="invoke"/> with each live subscriber's delegate on its thread.</summary>
        protected void InternalPublish(Action<Delegate> invoke)
        {
            var targets = new List<KeyValuePair<Delegate, ThreadOption>>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.GetDelegate() == null);
                foreach (var s in _subscriptions)
                {
                    var d = s.GetDelegate();
                    if (d != null) targets.Add(new KeyValuePair<Delegate, ThreadOption>(d, s.ThreadOption));
                }
            }
            foreach (var target in targets)
            {
                var d = target.Key;
                switch (target.Value)
                {
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(_ => invoke(d));
                        break;
                    case ThreadOption.UIThread when SynchronizationContext != null:
                        SynchronizationContext.Post(_ => invoke(d), null);
                        break;
                    default:
                        invoke(d);
                        break;
                }
            }
        }

        private sealed class Subscription
        {
            private readonly Delegate _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Type _delegateType;

            public Subscription(Delegate action, ThreadOption threadOption, bool keepAlive)
            {
                ThreadOption = threadOption;
                // A static method has no subscriber object to let go of, so it is held as is.
                if (keepAlive || action.Target == null)
                {
                    _strong = action;
                }
                else
                {
                    _target = new WeakReference(action.Target);
                    _method = action.Method;
                    _delegateType = action.GetType();
                }
            }

            public SubscriptionToken Token { get; } = new SubscriptionToken();

            public ThreadOption ThreadOption { get; }

            /// <summary>The subscriber's delegate, or null once a weakly held subscriber is collected.</summary>
            public Delegate GetDelegate()
            {
                if (_strong != null) return _strong;
                var target = _target.Target;
                return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
            }

            public bool Matches(Delegate action)
            {
                if (_strong != null) return _strong.Equals(action);
                return action.Method == _method && ReferenceEquals(action.Target, _target.Target);
            }
        }
    }
}
