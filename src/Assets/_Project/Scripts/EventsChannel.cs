using System;
using System.Collections.Generic;

namespace Assets._Project.Scripts
{
    /// <summary>
    /// Events by name; see EventConstants. Each subscriber gets the sender and the event's
    /// arguments.
    /// </summary>
    public class EventsChannel
    {
        /// <summary>
        /// Handlers run in subscription order; one added twice runs twice.
        /// </summary>
        private readonly Dictionary<string, List<Action<object, object>>> subscribers = new Dictionary<string, List<Action<object, object>>>();

        public static EventsChannel General { get; } = new EventsChannel();

        public void Subscribe(string eventName, Action<object, object> handler)
        {
            if (!subscribers.ContainsKey(eventName))
            {
                subscribers[eventName] = new List<Action<object, object>>();
            }
            subscribers[eventName].Add(handler);
        }

        public void Publish(string eventName, object sender, object args)
        {
            // Publishing a name nobody subscribed to does nothing.
            if (subscribers.TryGetValue(eventName, out var handlers))
            {
                // Iterates a copy, so a handler that subscribes while this runs doesn't break the
                // loop; it is first called on the next publish.
                foreach (var handler in handlers.ToArray())
                {
                    handler(sender, args);
                }
            }
        }
    }
}
