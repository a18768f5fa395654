// Stand-in for FairyGUI.GComponent (FairyGUI UI library): an object holding children, controllers and transitions.
using System.Collections.Generic;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        readonly List<GObject> _children = new List<GObject>();
        public readonly List<Controller> controllers = new List<Controller>();
        internal readonly List<Transition> transitions = new List<Transition>();
        // An opaque component takes the touches that land on it (e.g. a panel mask).
        public bool opaque;

        public int numChildren => _children.Count;
        public GObject GetChildAt(int index) => _children[index];
        public GObject GetChild(string name) => _children.Find(c => c.name == name);
        public Controller GetController(string name) => controllers.Find(c => c.name == name);
        public Transition GetTransition(string name) => transitions.Find(t => t.name == name);

        public GObject AddChild(GObject child)
        {
            child.parent?.RemoveChild(child);
            int i = _children.Count;
            while (i > 0 && _children[i - 1].sortingOrder > child.sortingOrder) i--;
            _children.Insert(i, child);
            child.parent = this;
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            if (_children.Remove(child)) child.parent = null;
            return child;
        }

        // Called once the children of a package item exist.
        public virtual void ConstructFromXML(FairyGUI.Utils.XML xml) { }

        // Called every frame while the component is on the stage.
        protected virtual void OnUpdate() { }
        internal void CallUpdate() => OnUpdate();

        public override void Dispose()
        {
            if (isDisposed) return;
            foreach (var t in transitions) t.Stop();
            foreach (var c in _children.ToArray()) c.Dispose();
            base.Dispose();
        }
    }
}
