// Stand-in for FairyGUI.Stage (FairyGUI UI library): each frame reads UnityEngine.Input, dispatches the touch,
// runs tweens and calls OnUpdate on every component on the stage.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class Stage
    {
        static Stage _inst;
        public float soundVolume = 1;
        // The pointer in UI coordinates (y down).
        public Vector2 touchPosition { get; private set; }
        GObject _pressed;
        Vector2 _down;
        bool _dragged;

        public static Stage inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Stage();
                    new GameObject("Stage").AddComponent<StageEngine>();
                }
                return _inst;
            }
        }

        internal void Update()
        {
            var m = Input.mousePosition;
            var pos = touchPosition = new Vector2(m.x, Screen.height - m.y);
            var dd = DragDropManager.inst;
            if (Input.GetMouseButtonDown(0))
            {
                _pressed = HitTest(pos);
                _down = pos;
                _dragged = false;
            }
            if (_pressed != null && _pressed.draggable && !_dragged && (pos - _down).magnitude > 10)
            {
                _dragged = true;
                _pressed.onDragStart.Call(0);
            }
            if (dd.dragging) dd.dragAgent.xy = pos - dd.dragAgent.size / 2;
            if (Input.GetMouseButtonUp(0))
            {
                var hit = HitTest(pos);
                if (dd.dragging) dd.Drop(hit);
                else if (hit != null && hit == _pressed && !_dragged) Click(hit);
                _pressed = null;
            }

            GTween.Update(Time.deltaTime);

            var all = new List<GComponent>();
            Collect(GRoot.inst, all);
            foreach (var c in all) if (!c.isDisposed) c.CallUpdate();
        }

        static void Click(GObject target)
        {
            if (target is GButton b)
            {
                if (UIConfig.buttonSound != null) GRoot.inst.PlayOneShotSound(UIConfig.buttonSound.nativeClip);
                if (b.mode == ButtonMode.Check)
                {
                    b.selected = !b.selected;
                    b.onChanged.Call();
                }
            }
            // In this stub onClick reaches the hit object alone, whereas FairyGUI bubbles a click
            // up through the parents.
            target.onClick.Call();
        }

        // The topmost visible, enabled button or opaque component under a point (UI coordinates).
        public GObject HitTest(Vector2 point) => Hit(GRoot.inst, point);

        /// <summary>
        /// Only buttons and opaque components count as hits in this stub, and scale is ignored; in
        /// FairyGUI any touchable object with content can be hit.
        /// </summary>
        static GObject Hit(GComponent c, Vector2 p)
        {
            for (int i = c.numChildren - 1; i >= 0; i--)
            {
                var o = c.GetChildAt(i);
                if (!o.visible || !o.enabled) continue;
                if (o is GComponent k)
                {
                    var h = Hit(k, p - k.xy);
                    if (h != null) return h;
                    if ((k is GButton || k.opaque) && p.x >= k.x && p.y >= k.y && p.x < k.x + k.width && p.y < k.y + k.height) return k;
                }
            }
            return null;
        }

        static void Collect(GComponent c, List<GComponent> all)
        {
            all.Add(c);
            for (int i = 0; i < c.numChildren; i++)
                if (c.GetChildAt(i) is GComponent k) Collect(k, all);
        }
    }
}
