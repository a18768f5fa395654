// Stand-in for small parts of the Unity engine the game touches: Application, GUIUtility, Animator,
// ParticleSystem, JsonUtility and the HideInInspector / FormerlySerializedAs attributes. Devices log.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class GUIUtility
    {
        static string buffer = "";
        public static string systemCopyBuffer
        {
            get => buffer;
            set { buffer = value; Debug.Log("Clipboard: " + value); }
        }
    }

    public class Animator : Behaviour
    {
        public void Play(int layer) => Debug.Log($"Animator {name} play");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log($"ParticleSystem {name} play");
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => Newtonsoft.Json.JsonConvert.SerializeObject(obj);
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
