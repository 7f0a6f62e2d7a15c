/*
 * Holds the current spin's won lines and plays them one at a time in a loop, with an optional
 * extra animation run after each pass. The list is cleared on each spin and whenever the player's
 * line count or bet changes. Init has to be called before the Show methods, which read the slot
 * model and controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILinesManager : MonoBehaviour
{
    public Texture winLinesTex;
    int current_animationLine;
    SlotModel m_slot;
    UISlotController m_slot_controller;
    public List<SpinResult.WonLineInfo> won_lines = new List<SpinResult.WonLineInfo>();

    public static UIExtraAnimation extraAnimation;

    void Awake()
    {
        UISlotController.OnSpinEvent += ResetAnimation;
        Player.onLinesCountUpdated += OnLinesCountChanged;
        Player.onPlayerBetChanged += OnBetChanged;
    }

    void OnLinesCountChanged(int lines_count)
    {
        ResetAnimation();
    }

    void OnBetChanged(float _old, float _new)
    {
        ResetAnimation();
    }

    public void Init(SlotModel model, UISlotController controller)
    {
        m_slot = model;
        m_slot_controller = controller;
    }

    internal void ResetAnimation()
    {
        won_lines = new List<SpinResult.WonLineInfo>();
    }

    internal void ShowAllLines()
    {
        won_lines = m_slot.GetSpinResult().GetWonLines();
        foreach (SpinResult.WonLineInfo info in won_lines)
        {
            m_slot.lines_info[info.line_id].ShowLine(m_slot_controller, null, null);
        }
    }

    internal void ShowWonLines()
    {
        current_animationLine = 0;
        won_lines = m_slot.GetSpinResult().GetWonLines();
        AnimateNextWonLine();
    }

    internal void ShowCurrentLines(int lines)
    {
        for (int i = 1; i <= lines; i++)
        {
            m_slot.lines_info[i].ShowLine(m_slot_controller, null, null);
        }
    }

    public void AnimateNextWonLine()
    {
        // With no won lines, a set extraAnimation still runs, because index 0 is already past the
        // end of an empty list. After the last line, control passes to extraAnimation if there is
        // one; otherwise the index wraps and the lines repeat.
        if (won_lines.Count > 0 || extraAnimation != null )
        {
            if (current_animationLine >= won_lines.Count)
            {
                if (extraAnimation != null  )
                {
                    current_animationLine = 0;
                    extraAnimation.AnimateExtra(this);
                    return;
                }
                else current_animationLine = 0;
            }

            SoundManager.PlayFX("win_line");
            // This object is passed to ShowLine, and OnEndLineAnimation advances to the next line,
            // which keeps the cycle going.
            m_slot.lines_info[won_lines[current_animationLine].line_id].ShowLine(
                m_slot_controller,
                won_lines[current_animationLine],
                gameObject);
        }
    }

    void OnEndLineAnimation(UITweener sender)
    {
        current_animationLine++;
        AnimateNextWonLine();
    }
    void OnDestroy()
    {
        UISlotController.OnSpinEvent -= ResetAnimation;
        Player.onLinesCountUpdated -= OnLinesCountChanged;
        Player.onPlayerBetChanged -= OnBetChanged;
    }
}
