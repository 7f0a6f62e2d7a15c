using System;
using UnityEngine;

/// <summary>
/// The shine of a mark: it brightens and grows a little, ends as it began, then calls back.
/// </summary>
public class TweenMarkShine : UITweener
{
    public Vector3 scale;

    public static TweenMarkShine Begin(GameObject go, Vector3 scale, Action callback)
    {
        TweenMarkShine tween = Begin<TweenMarkShine>(go, 1.0f);
        tween.scale = scale;
        tween.animationCurve = SlotTweenManager.get_curve(ETweenType.elemet_win_sub);
        tween.SetOnFinished(callback);
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localScale = scale * (1.0f + 0.1f * factor);
        GetComponent<UIWidget>().color = new Color(1.0f, 1.0f, 1.0f - 0.5f * factor, 1.0f);
    }
}
