using UnityEngine;

/// <summary>
/// The win pulse of a mark: it swells and ends at scale.
/// </summary>
public class TweenMark : UITweener
{
    public Vector3 scale;

    public static TweenMark Begin(GameObject go, Vector3 scale)
    {
        TweenMark tween = Begin<TweenMark>(go, 0.6f);
        tween.scale = scale;
        tween.animationCurve = SlotTweenManager.get_curve(ETweenType.elemet_win_sub);
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localScale = scale * (1.0f + 0.2f * factor);
    }
}
