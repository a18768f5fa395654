/*
 * A static event hub that keeps one multicast Callback for each event name. Broadcast runs the
 * handlers for that name in the order they were added.
 */
using System.Collections.Generic;

/// <summary>
/// 消息中心: listeners by event name; broadcasting a name with no listener does nothing.
/// </summary>
public static class Messenger
{
    public static Dictionary<string, Callback> eventTable = new Dictionary<string, Callback>();

    public static void AddListener(string eventType, Callback handler)
    {
        eventTable.TryGetValue(eventType, out Callback callback);
        // A missing key gives a null callback, and null plus handler is just the handler, so the
        // first listener needs no special case.
        eventTable[eventType] = callback + handler;
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        if (eventTable.TryGetValue(eventType, out Callback callback))
        {
            // This removes the last matching occurrence. When nothing is left the key is dropped,
            // so the table never holds a null entry.
            callback -= handler;
            if (callback == null)
            {
                eventTable.Remove(eventType);
            }
            else
            {
                eventTable[eventType] = callback;
            }
        }
    }

    public static void Broadcast(string eventType)
    {
        if (eventTable.TryGetValue(eventType, out Callback callback))
        {
            // Delegates are immutable, so listeners added or removed during this call do not
            // change the current run.
            callback();
        }
    }

    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
