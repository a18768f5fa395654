// Stand-in for UnityEngine.Resources (Unity engine): loads text, .wav clips and prefab files from Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Casts the one asset Load picks, so a match of another type gives null; Unity instead
        /// finds an asset of type T.
        /// </summary>
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var found)) return found;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset = null;
            if (File.Exists(file + ".json")) asset = new TextAsset(File.ReadAllText(file + ".json"));
            else if (File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (File.Exists(file + ".wav")) asset = AudioClip.FromWav(File.ReadAllBytes(file + ".wav"));
            else if (File.Exists(file + ".prefab")) asset = Prefab.Load(File.ReadAllText(file + ".prefab"));
            if (asset != null) asset.name = Path.GetFileName(path);
            return cache[path] = asset;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }
}
