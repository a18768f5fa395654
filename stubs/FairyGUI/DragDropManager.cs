// Stand-in for FairyGUI.DragDropManager (FairyGUI UI library): a drag agent that follows the pointer and drops on release.
namespace FairyGUI
{
    public class DragDropManager
    {
        static DragDropManager _inst;
        public static DragDropManager inst => _inst ??= new DragDropManager();

        public GLoader dragAgent { get; } = new GLoader { name = "dragAgent", width = 100, height = 100, sortingOrder = int.MaxValue };
        public bool dragging { get; private set; }
        object _sourceData;

        public void StartDrag(GObject source, string icon, object sourceData, int touchPointID = -1)
        {
            dragAgent.url = icon;
            dragAgent.xy = Stage.inst.touchPosition - dragAgent.size / 2;
            GRoot.inst.AddChild(dragAgent);
            _sourceData = sourceData;
            dragging = true;
        }

        // onDrop goes to the object under the pointer with the drag's data, then the agent's onDragEnd.
        internal void Drop(GObject target)
        {
            dragging = false;
            GRoot.inst.RemoveChild(dragAgent);
            target?.onDrop.Call(_sourceData);
            dragAgent.onDragEnd.Call();
        }
    }
}
