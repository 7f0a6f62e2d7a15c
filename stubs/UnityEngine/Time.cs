// Unity stand-in: the length of the current frame, set by EngineLoop.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
