using System;
using UnityEngine;

/// <summary>
/// Tweens a plain number from from to to and hands each value, boxed, to ActionValue.
/// </summary>
public class TweenValue : UITweener
{
    public float from;
    public float to;
    public Action<object> ActionValue;

    /// <summary>
    /// Keeps ActionValue, so a running reel goes on moving through the new tween.
    /// </summary>
    public static TweenValue Begin(GameObject go, float duration, float to)
    {
        TweenValue tween = Begin<TweenValue>(go, duration);
        tween.to = to;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        if (ActionValue != null)
            ActionValue(from + (to - from) * factor);
    }
}
