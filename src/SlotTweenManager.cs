using UnityEngine;

/// <summary>
/// The shapes of the slot's tweens.
/// </summary>
public static class SlotTweenManager
{
    public static AnimationCurve get_curve(ETweenType type)
    {
        switch (type)
        {
            // Out and back: 0 to 1 at half time, then 0 again.
            case ETweenType.elemet_win_sub: return new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(0.5f, 1.0f), new Keyframe(1.0f, 0.0f));
        }
        return null;
    }
}
