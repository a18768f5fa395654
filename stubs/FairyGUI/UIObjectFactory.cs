// Stand-in for FairyGUI.UIObjectFactory (FairyGUI UI library): makes objects by type, or by the class registered for an item URL.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public static class UIObjectFactory
    {
        static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();

        public static void SetPackageItemExtension(string url, Type type) => _extensions[url] = type;

        internal static GObject NewObject(string url, string type)
        {
            if (url != null && _extensions.TryGetValue(url, out var t)) return (GObject)Activator.CreateInstance(t);
            switch (type)
            {
                case "button": return new GButton();
                case "text": return new GTextField();
                case "image": return new GImage();
                case "loader": return new GLoader();
                case "graph": return new GGraph();
                case "progress": return new GProgressBar();
                case "list": return new GList();
                // Any other type, such as a slider or combo box, becomes a plain GComponent in
                // this stub, unlike in FairyGUI.
                default: return new GComponent();
            }
        }
    }
}
