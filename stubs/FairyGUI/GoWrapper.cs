// Stand-in for FairyGUI.GoWrapper (FairyGUI UI library): a container GameObject holding the wrapped one as child.
using UnityEngine;

namespace FairyGUI
{
    public class GoWrapper
    {
        public GameObject gameObject { get; }

        public GoWrapper(GameObject go)
        {
            gameObject = new GameObject("GoWrapper");
            go.transform.SetParent(gameObject.transform);
        }
    }
}
