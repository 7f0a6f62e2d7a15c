// Unity stand-in: a coroutine yield that waits seconds of frames.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
