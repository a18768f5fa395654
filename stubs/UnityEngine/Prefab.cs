// Stand-in for Unity's prefab assets (Unity engine): a prefab file lists components by type name with
// their field values, and children; Instantiate builds a live copy and then wakes its behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Awake is sent only after the whole tree is built and every field is set, so a behaviour's
    /// Awake already sees its children and references, as in Unity.
    /// </summary>
    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string json) => new GameObject("", false) { prefab = JObject.Parse(json) };

        internal static GameObject Instantiate(GameObject original)
        {
            var made = new List<Component>();
            var go = Build(original.prefab, original.name + "(Clone)", made);
            foreach (var b in made.OfType<MonoBehaviour>()) Player.Call(b, "Awake");
            return go;
        }

        static GameObject Build(JObject j, string name, List<Component> made)
        {
            var go = new GameObject(name);
            go.tag = (string)j["tag"] ?? go.tag;
            go.SetActive((bool?)j["active"] ?? true);
            go.transform.localPosition = Vec(j["position"]) ?? Vector3.zero;
            go.transform.localScale = Vec(j["scale"]) ?? Vector3.one;
            foreach (JObject c in j["components"] ?? new JArray())
            {
                var comp = go.AddComponent(Find((string)c["type"]), false);
                foreach (var p in c.Properties().Where(p => p.Name != "type")) Set(comp, p.Name, p.Value);
                made.Add(comp);
            }
            foreach (JObject child in j["children"] ?? new JArray())
                Build(child, (string)child["name"], made).transform.SetParent(go.transform);
            return go;
        }

        static void Set(Component comp, string name, JToken value)
        {
            var type = comp.GetType();
            var f = type.GetField(name);
            var p = f == null ? type.GetProperty(name) : null;
            var t = f?.FieldType ?? p.PropertyType;
            object v = t == typeof(Vector3) ? Vec(value)
                : typeof(Object).IsAssignableFrom(t) ? Resources.Load((string)value)
                : t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()) ? ToArray(t.GetElementType(), value)
                : value.ToObject(t);
            if (f != null) f.SetValue(comp, v); else p.SetValue(comp, v);
        }

        static Array ToArray(Type element, JToken paths)
        {
            var a = Array.CreateInstance(element, paths.Count());
            int i = 0;
            foreach (var path in paths) a.SetValue(Resources.Load((string)path), i++);
            return a;
        }

        static Vector3? Vec(JToken v) => v == null ? (Vector3?)null : new Vector3((float)v[0], (float)v[1], (float)v[2]);

        static Type Find(string name)
        {
            if (!types.TryGetValue(name, out var t))
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return t;
        }
    }
}
