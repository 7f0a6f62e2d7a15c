/*
 * On Awake it registers itself as UILinesManager.extraAnimation. AnimateExtra then walks every
 * reel of UISlotController.instance and starts, on each result sprite, one coroutine for each
 * special trait it finds. When the manager holds won lines, it waits 1.5 s and calls the manager's
 * AnimateNextWonLine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Animates the special marks on screen after the won lines, then lets the won lines run again.
/// </summary>
public class UIExtraAnimation : MonoBehaviour
{
    void Awake()
    {
        UILinesManager.extraAnimation = this;
    }

    public void AnimateExtra(UILinesManager manager)
    {
        foreach (UIBaraban baraban in UISlotController.instance.barabans)
        {
            foreach (UIBarabanSprite sprite in baraban.GetSpritesResult())
            {
                MarkInfo mark = sprite.markInfo;
                if (mark.markType == EExtraMarkType.wild)
                {
                    // The int Range leaves out its top, so this passes 1 or 2.
                    sprite.StartCoroutine(sprite.AnimateExtra(EExtraMarkType.wild, Random.Range(1, 3)));
                }
                // The checks are separate, so one sprite can start more than one animation; the
                // bell with sub_jackpot passes the sub's jackpot type.
                if (mark.subMarkInfo != null)
                {
                    sprite.StartCoroutine(sprite.AnimateExtra(mark.subMarkInfo.markType, 0, true));
                }
                if (mark.markType == EExtraMarkType.jackpot)
                {
                    sprite.StartCoroutine(sprite.AnimateExtra(EExtraMarkType.jackpot));
                }
            }
        }
        if (manager.won_lines.Count > 0)
        {
            StartCoroutine(AnimateWonLinesAgain(manager));
        }
    }

    IEnumerator AnimateWonLinesAgain(UILinesManager manager)
    {
        yield return new WaitForSeconds(1.5f);
        // A spin in between has emptied the won lines.
        if (manager.won_lines.Count > 0)
        {
            manager.AnimateNextWonLine();
        }
    }
}
