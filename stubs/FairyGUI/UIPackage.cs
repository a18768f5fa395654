// Stand-in for FairyGUI.UIPackage (FairyGUI UI library): reads a plain JSON package file Resources/UI/<name>.json.
// Top-level keys are item names mapped to view nodes; "images" and "sounds" list image and sound items.
// A node: name, type (com|button|text|image|loader|graph|progress|list) or item ("x", "Pkg/x" or "ui://Pkg/x"),
// xy, size, visible, text, icon, mode ("check"), opaque, children, controllers {name: pages},
// transitions {name: seconds}; a list also has default (its item), columns and gap [column, line].
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> _packages = new Dictionary<string, UIPackage>();
        public string name { get; private set; }
        JObject _items;

        public static UIPackage AddPackage(string assetPath)
        {
            string n = assetPath.Substring(assetPath.LastIndexOf('/') + 1);
            if (_packages.TryGetValue(n, out var p)) return p;
            var asset = Resources.Load<TextAsset>(assetPath) ?? throw new Exception("No UI package " + assetPath);
            return _packages[n] = new UIPackage { name = n, _items = JObject.Parse(asset.text) };
        }

        /// <summary>
        /// An unknown name loads UI/&lt;name&gt; here, whereas FairyGUI's GetPackageByName returns
        /// null for a package that has not been added.
        /// </summary>
        public static UIPackage GetPackageByName(string name) => _packages.TryGetValue(name, out var p) ? p : AddPackage("UI/" + name);

        public static GObject CreateObject(string pkgName, string resName) => GetPackageByName(pkgName).Create(resName);

        public static GObject CreateObjectFromURL(string url) => Split(url, out var item).Create(item);

        // A sound item gives an NAudioClip of Resources/UI/<package>/<item>.wav.
        public static object GetItemAssetByURL(string url)
        {
            var p = Split(url, out var item);
            // Only an item listed under "sounds" gives an asset here, and anything else gives
            // null; FairyGUI also returns images and other item assets by URL.
            return p.Listed("sounds", item) ? new NAudioClip { nativeClip = Resources.Load<AudioClip>("UI/" + p.name + "/" + item) } : null;
        }

        internal static bool IsComponentURL(string url) =>
            url != null && url.StartsWith("ui://") && Split(url, out var item)._items[item] is JObject;

        static UIPackage Split(string url, out string item)
        {
            var parts = url.Substring(5).Split('/');
            item = parts[1];
            return GetPackageByName(parts[0]);
        }

        bool Listed(string key, string item) => _items[key] is JArray a && a.Any(v => (string)v == item);

        GObject Create(string item)
        {
            string url = "ui://" + name + "/" + item;
            if (_items[item] is JObject node) return Build(node, url);
            if (Listed("images", item)) return new GImage { name = item, resourceURL = url, width = 100, height = 100 };
            Debug.LogError("No UI item " + url);
            return null;
        }

        GObject Build(JObject n, string url)
        {
            var itemRef = (string)n["item"];
            var o = itemRef != null ? CreateObjectFromURL(URL(itemRef)) : UIObjectFactory.NewObject(url, (string)n["type"]);
            if (url != null)
            {
                o.resourceURL = url;
                o.name = url.Substring(url.LastIndexOf('/') + 1);
            }
            o.name = (string)n["name"] ?? o.name;
            if (n["xy"] is JArray xy) o.xy = new Vector2((float)xy[0], (float)xy[1]);
            if (n["size"] is JArray s) o.SetSize((float)s[0], (float)s[1]);
            o.visible = (bool?)n["visible"] ?? o.visible;
            if (o is GComponent c)
            {
                c.opaque = (bool?)n["opaque"] ?? c.opaque;
                foreach (var child in n["children"] ?? new JArray()) c.AddChild(Build((JObject)child, null));
                foreach (var p in Props(n, "controllers")) c.controllers.Add(new Controller { name = p.Name, pageCount = (int)p.Value });
                foreach (var p in Props(n, "transitions")) c.transitions.Add(new Transition { name = p.Name, length = (float)p.Value });
                if (c is GButton b && (string)n["mode"] == "check") b.mode = ButtonMode.Check;
                if (c is GList l)
                {
                    l.defaultItem = URL((string)n["default"]);
                    l.columns = (int?)n["columns"] ?? 1;
                    if (n["gap"] is JArray g) { l.columnGap = (float)g[0]; l.lineGap = (float)g[1]; }
                }
            }
            if (n["text"] != null) o.text = (string)n["text"];
            if (n["icon"] != null) o.icon = (string)n["icon"];
            if (itemRef == null) (o as GComponent)?.ConstructFromXML(null);
            return o;
        }

        static IEnumerable<JProperty> Props(JObject n, string key) => (n[key] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>();

        string URL(string r) => r.StartsWith("ui://") ? r : "ui://" + (r.Contains('/') ? r : name + "/" + r);
    }
}
