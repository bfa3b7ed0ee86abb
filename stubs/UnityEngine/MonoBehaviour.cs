// Stand-in for UnityEngine.MonoBehaviour: Start, Update, LateUpdate and the other messages are
// called by name from Engine; StartCoroutine runs the routine up to its first yield at once.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in routines)
                if (c.root == routine)
                    c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines)
                c.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        internal override void OnCloned()
        {
            started = false;
            routines = new List<Coroutine>();
        }
    }
}
