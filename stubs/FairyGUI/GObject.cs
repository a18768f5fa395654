// Stand-in for FairyGUI.GObject (FairyGUI UI library): a UI node with place, size, flags and events; nothing is drawn.
using UnityEngine;

namespace FairyGUI
{
    public class GObject
    {
        public string name = "";
        public float x, y, z, width, height, scaleX = 1, scaleY = 1, rotation, alpha = 1;
        public bool visible = true, enabled = true, draggable;
        public string resourceURL { get; internal set; }
        public GComponent parent { get; internal set; }
        public bool isDisposed { get; private set; }
        int _sortingOrder;
        EventListener _onClick, _onDrop, _onDragStart, _onDragEnd, _onChanged;

        public Vector3 position { get => new Vector3(x, y, z); set { x = value.x; y = value.y; z = value.z; } }
        public Vector2 xy { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
        public Vector2 size { get => new Vector2(width, height); set => SetSize(value.x, value.y); }
        public float actualWidth => width * scaleX;
        public void SetSize(float w, float h) { width = w; height = h; }
        /// <summary>
        /// The pivot is ignored in this stub, so scaling never happens about a centre; FairyGUI
        /// stores the pivot and scales and rotates about it.
        /// </summary>
        public void SetPivot(float px, float py) { }
        public void SetScale(float sx, float sy) { scaleX = sx; scaleY = sy; }

        // A parent keeps its children in sortingOrder: higher above, equal orders in insertion order.
        public int sortingOrder
        {
            get => _sortingOrder;
            set { _sortingOrder = value; parent?.AddChild(this); }
        }

        public virtual string text { get => null; set { } }
        public virtual string icon { get => null; set { } }

        public GComponent asCom => this as GComponent;
        public GButton asButton => this as GButton;
        public GLoader asLoader => this as GLoader;
        public GGraph asGraph => this as GGraph;
        public GImage asImage => this as GImage;
        public GList asList => this as GList;
        public GProgressBar asProgress => this as GProgressBar;
        public GTextField asTextField => this as GTextField;

        public EventListener onClick => _onClick ??= new EventListener(this);
        public EventListener onDrop => _onDrop ??= new EventListener(this);
        public EventListener onDragStart => _onDragStart ??= new EventListener(this);
        public EventListener onDragEnd => _onDragEnd ??= new EventListener(this);
        public EventListener onChanged => _onChanged ??= new EventListener(this);

        public GTweener TweenMove(Vector2 end, float duration) => GTween.To(xy, end, duration).SetTarget(this).OnUpdate(t => xy = t.value.vec2);
        public GTweener TweenMoveX(float end, float duration) => GTween.To(x, end, duration).SetTarget(this).OnUpdate(t => x = t.value.x);
        public GTweener TweenMoveY(float end, float duration) => GTween.To(y, end, duration).SetTarget(this).OnUpdate(t => y = t.value.x);

        /// <summary>
        /// This stub adds only the positions of the object and its parents and ignores scale,
        /// rotation and pivot, which FairyGUI applies when it maps the point.
        /// </summary>
        public Vector2 LocalToGlobal(Vector2 p)
        {
            for (var o = this; o != null; o = o.parent) p += o.xy;
            return p;
        }

        public Vector2 GlobalToLocal(Vector2 p) => p - LocalToGlobal(Vector2.zero);

        public Rect TransformRect(Rect rect, GObject targetSpace) =>
            new Rect(targetSpace.GlobalToLocal(LocalToGlobal(rect.position)), rect.size);

        public void AddRelation(GObject target, RelationType relationType) { }
        public void MakeFullScreen() => SetSize(GRoot.inst.width, GRoot.inst.height);

        public virtual void Dispose()
        {
            if (isDisposed) return;
            isDisposed = true;
            parent?.RemoveChild(this);
        }
    }
}
