/// <summary>
/// Names the tween shapes; SlotTweenManager.get_curve gives elemet_win_sub a rise-and-fall curve.
/// </summary>
public enum ETweenType
{
    elemet_win_sub
}
