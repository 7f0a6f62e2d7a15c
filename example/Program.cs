// The host's part: what the engine does for a scene that holds one UISlotController. It runs frames
// of 1/60 s, presses Spin (and Stop once, early) and prints where the reels land and the won lines
// as they are shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float Frame = 1.0f / 60.0f;

    public static void Main()
    {
        // A fixed seed, so each run shows the same spins.
        UnityEngine.Random.InitState(6);
        UISlotController slot = new GameObject("Slot").AddComponent<UISlotController>();
        int stopped = 0;
        UIBaraban.OnBarabanStop += baraban => stopped++;
        HashSet<GameObject> shown = new HashSet<GameObject>();
        EngineLoop.Step(Frame);

        for (int spin = 1; spin <= 20; spin++)
        {
            Console.WriteLine("Spin " + spin);
            slot.Spin();
            stopped = 0;
            for (int frame = 0; stopped < slot.barabans.Length; frame++)
            {
                if (spin == 1 && frame == 20)
                {
                    Console.WriteLine("Stop pressed");
                    slot.Stop();
                }
                EngineLoop.Step(Frame);
            }
            foreach (UIBaraban baraban in slot.barabans)
            {
                Console.WriteLine("  Reel " + baraban.id + ": " + string.Join(", ", baraban.GetSpritesResult().Select(s => s.markInfo.spriteName)));
            }

            int won = slot.m_lines_manager.won_lines.Count;
            Console.WriteLine("  Won lines: " + (won > 0 ? string.Join(", ", slot.m_lines_manager.won_lines.Select(l => l.line_id)) : "none"));
            for (int frame = 0; frame < (won > 0 ? 300 : 120); frame++)
            {
                EngineLoop.Step(Frame);
                for (int i = 0; i < slot.transform.childCount; i++)
                {
                    GameObject line = slot.transform.GetChild(i).gameObject;
                    if (line.name.StartsWith("Line") && shown.Add(line))
                    {
                        Console.WriteLine("  Shown: " + line.name);
                    }
                }
            }
            if (won > 0)
            {
                break;
            }
        }
    }
}
