// Unity stand-in: a curve through keys, straight between them and flat beyond the ends.
namespace UnityEngine
{
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        /// <summary>
        /// Straight lines join the keys here; Unity joins them with curves shaped by each key's
        /// tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe from = keys[i - 1];
                    return from.value + (keys[i].value - from.value) * (time - from.time) / (keys[i].time - from.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
