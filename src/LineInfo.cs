using UnityEngine;

/// <summary>
/// A pay line: the row, counted from the top, that it takes on each reel.
/// </summary>
public class LineInfo
{
    public int id;
    public int[] rows;

    /// <summary>
    /// Shows the line through its rows as a widget that fades out. With won info the marks on it are
    /// animated; with a receiver, the fade's end calls its OnEndLineAnimation.
    /// </summary>
    public void ShowLine(UISlotController controller, SpinResult.WonLineInfo info, GameObject receiver)
    {
        GameObject go = new GameObject("Line" + id);
        go.transform.parent = controller.transform;
        go.AddComponent<UIWidget>();
        for (int i = 0; i < rows.Length; i++)
        {
            GameObject point = new GameObject("Point");
            point.transform.parent = go.transform;
            point.transform.localPosition = controller.barabans[i].GetSpritePosition(rows[i]);
            if (info != null)
            {
                controller.barabans[i].AnimateSprite(rows[i]);
            }
        }

        TweenColor tween = TweenColor.Begin(go, 1.0f, new Color(1.0f, 1.0f, 1.0f, 0.0f));
        tween.SetOnFinished(delegate () { Object.Destroy(go); });
        if (receiver != null)
        {
            tween.eventReceiver = receiver;
            tween.callWhenFinished = "OnEndLineAnimation";
        }
    }
}
