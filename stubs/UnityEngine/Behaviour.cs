// Unity stand-in: a component that can be disabled; a disabled behaviour gets no Update.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
