// Unity stand-in: a script component; EngineLoop calls its lifecycle methods by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs to the first yield at once; EngineLoop moves it on from then.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.MoveNext())
            {
                EngineLoop.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }
}
