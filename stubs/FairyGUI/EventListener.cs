// Stand-in for FairyGUI.EventListener and EventContext (FairyGUI UI library): handlers with or without a context.
// The no-argument overloads are extension methods, so `delegate { }` binds without ambiguity.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        public object sender { get; internal set; }
        public object data;
        // A dragged object never moves itself here, so there is nothing to prevent.
        public void PreventDefault() { }
    }

    public class EventListener
    {
        readonly object _owner;
        readonly List<EventCallback1> _handlers = new List<EventCallback1>();
        internal EventListener(object owner) { _owner = owner; }

        public void Add(EventCallback1 callback) => _handlers.Add(callback);

        public void Remove(EventCallback1 callback) => _handlers.Remove(callback);

        public void Set(EventCallback1 callback)
        {
            _handlers.Clear();
            if (callback != null) _handlers.Add(callback);
        }

        // Handlers may Add or Set while it runs; the ones present at the call run.
        public void Call(object data = null)
        {
            var context = new EventContext { sender = _owner, data = data };
            foreach (var h in _handlers.ToArray()) h(context);
        }
    }

    public static class EventListenerExtensions
    {
        public static void Add(this EventListener listener, EventCallback0 callback) => listener.Add(c => callback());
        public static void Set(this EventListener listener, EventCallback0 callback) => listener.Set(c => callback());
    }
}
