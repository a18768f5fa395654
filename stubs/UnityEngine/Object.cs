// Stand-in for UnityEngine.Object (Unity engine): a destroyed object compares equal to null and is false.
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b && this == b;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        /// <summary>
        /// Destroying a component removes its whole GameObject here, while Unity removes only that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t) => Player.Destroy(obj as GameObject ?? (obj as Component)?.gameObject, t);
        public static void DontDestroyOnLoad(Object obj) { }
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Prefab.Instantiate(original as GameObject);
    }
}
