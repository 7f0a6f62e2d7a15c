// NGUI replacement: tweens the local scale of its object.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}
