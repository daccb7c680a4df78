// Stand-in for Prism's publish/subscribe events, written for this build.
using System;

namespace Prism.Events
{
    /// <summary>An event without a payload.</summary>
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption)
        {
            return InternalSubscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return InternalSubscribe(action, threadOption, keepSubscriberReferenceAlive);
        }

        public void Publish()
        {
            InternalPublish(d => ((Action)d)());
        }
    }

    /// <summary>An event carrying a payload of type <typeparamref name="TPayload"/>.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return InternalSubscribe(action, ThreadOption.PublisherThread, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return InternalSubscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return InternalSubscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return InternalSubscribe(action, threadOption, keepSubscriberReferenceAlive);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public void Publish(TPayload payload)
        {
            InternalPublish(d => ((Action<TPayload>)d)(payload));
        }
    }
}
