// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity engine); Random is seeded so runs repeat.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random rnd = new System.Random(1);
        public static int Range(int min, int max) => max <= min ? min : rnd.Next(min, max);
        public static float Range(float min, float max) => min + (float)rnd.NextDouble() * (max - min);
    }
}
