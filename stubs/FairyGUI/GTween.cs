// Stand-in for FairyGUI.GTween and GTweener (FairyGUI UI library): linear tweens and delayed calls on game time.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void GTweenCallback();
    public delegate void GTweenCallback1(GTweener tweener);

    public enum EaseType { Linear, BounceOut }

    public class TweenValue
    {
        public float x, y, z;
        public Vector2 vec2 => new Vector2(x, y);
        public Vector3 vec3 => new Vector3(x, y, z);
    }

    public class GTweener
    {
        internal Vector3 start, end;
        internal float duration;
        internal GObject target;
        float _elapsed;
        int _repeat;
        bool _yoyo, _reversed, _killed;
        GTweenCallback1 _onUpdate;
        GTweenCallback _onComplete;
        public TweenValue value { get; } = new TweenValue();

        public GTweener OnUpdate(GTweenCallback1 callback) { _onUpdate = callback; return this; }
        public GTweener OnComplete(GTweenCallback callback) { _onComplete = callback; return this; }
        // repeat -1 repeats for ever; yoyo runs every other round backwards.
        public GTweener SetRepeat(int repeat, bool yoyo = false) { _repeat = repeat; _yoyo = yoyo; return this; }
        /// <summary>
        /// The ease is dropped in this stub, so every tween runs linearly; FairyGUI shapes the
        /// tween's progress with the chosen ease.
        /// </summary>
        public GTweener SetEase(EaseType ease) => this;
        internal GTweener SetTarget(GObject obj) { target = obj; return this; }
        internal void Kill() => _killed = true;

        internal void Set(float t)
        {
            var v = start + (end - start) * (_reversed ? 1 - t : t);
            value.x = v.x; value.y = v.y; value.z = v.z;
        }

        // False once finished.
        internal bool Tick(float dt)
        {
            if (_killed || target != null && target.isDisposed) return false;
            _elapsed += dt;
            float t = duration > 0 ? Mathf.Min(_elapsed / duration, 1) : 1;
            Set(t);
            _onUpdate?.Invoke(this);
            if (t < 1) return true;
            if (_repeat != 0)
            {
                if (_repeat > 0) _repeat--;
                _elapsed = 0;
                if (_yoyo) _reversed = !_reversed;
                return true;
            }
            _killed = true;
            _onComplete?.Invoke();
            return false;
        }
    }

    public static class GTween
    {
        static readonly List<GTweener> _active = new List<GTweener>();

        public static GTweener To(float start, float end, float duration) => Add(new Vector3(start, 0, 0), new Vector3(end, 0, 0), duration);
        public static GTweener To(Vector2 start, Vector2 end, float duration) => Add(start, end, duration);
        public static GTweener To(Vector3 start, Vector3 end, float duration) => Add(start, end, duration);
        public static GTweener DelayedCall(float delay) => Add(Vector3.zero, Vector3.zero, delay);

        static GTweener Add(Vector3 start, Vector3 end, float duration)
        {
            var t = new GTweener { start = start, end = end, duration = duration };
            t.Set(0);
            _active.Add(t);
            return t;
        }

        // Tweens made during this call start on the next one.
        internal static void Update(float dt)
        {
            foreach (var t in _active.ToArray())
                if (!t.Tick(dt)) _active.Remove(t);
        }
    }
}
