// Stand-in for UnityEngine.MonoBehaviour (Unity engine): Invoke by name, InvokeRepeating, coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Player.After(time, () => Player.Call(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.After(time, () =>
            {
                Player.Call(this, methodName);
                if (this) InvokeRepeating(methodName, repeatRate, repeatRate);
            });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;

        internal void Step()
        {
            // The yielded value is ignored and the routine resumes after deltaTime, while Unity
            // honours waits such as WaitForSeconds.
            if (owner && routine.MoveNext()) Player.After(Time.deltaTime, Step);
        }
    }
}
