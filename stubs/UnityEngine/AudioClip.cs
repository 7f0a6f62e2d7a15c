// Unity stand-in: a sound asset.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
