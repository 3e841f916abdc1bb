// Stand-in for Prism's Prism.Events: an event aggregator handing typed events to their subscribers.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var ev))
                    events[typeof(TEventType)] = ev = new TEventType();
                return (TEventType)ev;
            }
        }
    }

    public abstract class EventBase
    {
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Subscribers are held strongly and can't be removed, where Prism holds them weakly by
        /// default and returns a token to unsubscribe.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            lock (subscribers)
                subscribers.Add(action ?? throw new ArgumentNullException(nameof(action)));
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] current;
            lock (subscribers)
                current = subscribers.ToArray();
            foreach (var action in current)
                action(payload);
        }
    }
}
