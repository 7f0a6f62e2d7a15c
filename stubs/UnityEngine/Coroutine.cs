// Unity stand-in: a running coroutine and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal float wait;
        readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// false once the routine has ended; a WaitForSeconds sets the time to wait.
        /// </summary>
        internal bool MoveNext()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds waitFor = routine.Current as WaitForSeconds;
            wait = waitFor != null ? waitFor.seconds : 0.0f;
            return true;
        }
    }
}
