using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot screen that a scene holds: builds the reels of its model and answers the spin and stop
/// buttons.
/// </summary>
public class UISlotController : MonoBehaviour
{
    public static UISlotController instance;
    public static event Action OnSpinEvent;

    public SlotModel model = new SlotModel();
    public UIBaraban[] barabans;
    public UILinesManager m_lines_manager;
    int m_stopped_count;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        barabans = new UIBaraban[model.barabans.Count];
        for (int i = 0; i < barabans.Length; i++)
        {
            BarabanInfo bi = model.barabans[i];
            // One sprite more than the rows: a sprite leaving at the bottom then comes back exactly a
            // row above the top one, and a stop places the result on the rows with nothing left over.
            barabans[i] = UIBarabanTools.GenerateBaraban(bi, this, bi.marks.GetRange(0, bi.marks_on_screen + 1));
        }
        m_lines_manager = gameObject.AddComponent<UILinesManager>();
        m_lines_manager.Init(model, this);
        gameObject.AddComponent<UIExtraAnimation>();
        gameObject.AddComponent<SoundManager>();
        UIBaraban.OnBarabanStop += OnBarabanStop;
        Player.onLinesCountUpdated += m_lines_manager.ShowCurrentLines;
    }

    public void Spin()
    {
        m_stopped_count = 0;
        if (OnSpinEvent != null)
            OnSpinEvent();
        SoundManager.PlayLongFX("spin");
        model.Spin();
        SpinResult result = model.GetSpinResult();
        for (int i = 0; i < barabans.Length; i++)
        {
            // The strip, then the result, which InitMarkList takes off the end.
            List<MarkInfo> marks = new List<MarkInfo>(model.barabans[i].marks);
            marks.AddRange(result.marks[i]);
            barabans[i].InitMarkList(marks);
            barabans[i].Spin(1.0f + 0.3f * i, 0.1f * i);
        }
    }

    public void Stop()
    {
        for (int i = 0; i < barabans.Length; i++)
        {
            barabans[i].Stop(0.1f * i);
        }
    }

    void OnBarabanStop(UIBaraban baraban)
    {
        m_stopped_count++;
        if (m_stopped_count == barabans.Length)
        {
            m_lines_manager.ShowWonLines();
        }
    }

    void OnDestroy()
    {
        UIBaraban.OnBarabanStop -= OnBarabanStop;
        Player.onLinesCountUpdated -= m_lines_manager.ShowCurrentLines;
    }
}
