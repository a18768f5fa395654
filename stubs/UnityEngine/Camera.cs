// Stand-in for UnityEngine.Camera (Unity engine): a top-down orthographic camera looking along -y, screen y up.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Only the tag is checked here, while Unity's Camera.main returns only an enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Player.Live.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.tag == "MainCamera");

        float Scale => Screen.height / 2f / orthographicSize;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * Scale, Screen.height / 2f + (p.z - c.z) * Scale, c.y - p.y);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            var c = transform.position;
            return new Ray(new Vector3(c.x + (s.x - Screen.width / 2f) / Scale, c.y, c.z + (s.y - Screen.height / 2f) / Scale), new Vector3(0, -1, 0));
        }
    }
}
