using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share static state (UISlotController.instance, static events), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene holding one UISlotController, as the host builds it, and the engine's frames.
/// </summary>
public abstract class SlotFixture : IDisposable
{
    protected const float Frame = 1.0f / 60.0f;
    protected readonly UISlotController slot = new GameObject("Slot").AddComponent<UISlotController>();
    protected readonly List<UIBaraban> stopped = new List<UIBaraban>();

    protected SlotFixture()
    {
        UIBaraban.OnBarabanStop += stopped.Add;
    }

    public void Dispose()
    {
        UIBaraban.OnBarabanStop -= stopped.Add;
        UnityEngine.Object.Destroy(slot.gameObject);
        EngineLoop.Step(Frame);
    }

    protected static string Fx
    {
        get { return SoundManager.instance.fx_source.clip.name; }
    }

    protected void Run(float seconds)
    {
        for (float time = 0.0f; time < seconds; time += Frame)
        {
            EngineLoop.Step(Frame);
        }
    }

    /// <summary>
    /// Runs frames until every reel has stopped and gives how many it took.
    /// </summary>
    protected int RunUntilStopped()
    {
        int frames = 0;
        for (; stopped.Count < slot.barabans.Length; frames++)
        {
            Assert.True(frames < 1000);
            EngineLoop.Step(Frame);
        }
        stopped.Clear();
        return frames;
    }

    protected int Land()
    {
        slot.Spin();
        return RunUntilStopped();
    }

    protected MarkInfo Find(Func<MarkInfo, bool> match)
    {
        return slot.model.barabans[0].marks.First(match);
    }

    /// <summary>
    /// Every reel's strip alternates empty marks and cherries, so some spins win.
    /// </summary>
    protected void LandAWin()
    {
        MarkInfo empty = Find(m => m.markType == EExtraMarkType.empty);
        MarkInfo cherry = Find(m => m.spriteName == "mark_cherry" && m.subMarkInfo == null);
        foreach (BarabanInfo bi in slot.model.barabans)
        {
            bi.marks = new List<MarkInfo> { empty, cherry, empty, cherry, empty, cherry };
        }
        EngineLoop.Step(Frame);
        UnityEngine.Random.InitState(1);
        for (int spin = 0; slot.m_lines_manager.won_lines.Count == 0; spin++)
        {
            Assert.True(spin < 50);
            Land();
        }
    }

    protected GameObject Line(int id)
    {
        for (int i = 0; i < slot.transform.childCount; i++)
        {
            GameObject child = slot.transform.GetChild(i).gameObject;
            if (child.name == "Line" + id)
            {
                return child;
            }
        }
        return null;
    }
}
