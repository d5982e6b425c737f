/*
 * Keeps one combined delegate per event name; PushEvent calls it with an Event holding the name,
 * running the handlers in the order they were registered.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named events: PushEvent calls every handler registered under the name.
/// </summary>
public class EventManager : Singleton<EventManager> {

    public delegate void EventHandler(object sender, Event args);

    Dictionary<string, EventHandler> handlers = new Dictionary<string, EventHandler>();

    public void Register(string name, EventHandler handler) {
        EventHandler current;
        handlers.TryGetValue(name, out current);
        // A new name gives null here, and null plus a handler is just that handler.
        handlers[name] = current + handler;
    }

    public void UnRegister(string name, EventHandler handler) {
        EventHandler current;
        if (handlers.TryGetValue(name, out current)) {
            handlers[name] = current - handler;
        }
    }

    public void PushEvent(string name) {
        EventHandler current;
        // Unregistering the last handler leaves null under the name, so this check skips it.
        if (handlers.TryGetValue(name, out current) && null != current) {
            current(this, new Event { name = name });
        }
    }
}
