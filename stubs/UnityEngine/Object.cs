// Unity stand-in: the base of engine objects. A destroyed object compares equal to null.
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// The object goes at the end of the frame, as the engine does it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineLoop.pending.Add(obj);
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }
    }
}
