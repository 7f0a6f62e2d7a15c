// Unity stand-in: a sound player. There is no sound device here: it keeps the state only.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
