/*
 * Checks a full spin from start to landing: the order in which reels stop, the overshoot, the
 * sounds and the marks left in place. The first test watches each frame for a reel's TweenValue
 * using the Baraban method and records the effect sound and the long-sound state at that moment.
 * Stop and ProlongRotation are compared by the number of frames a spin takes to land. The last
 * test freezes the reels by broadcasting pause or focus messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpinTests : SlotFixture
{
    [Fact]
    public void A_spin_lands_each_reel_on_the_result_after_an_overshoot()
    {
        EngineLoop.Step(Frame);
        slot.Spin();
        Assert.True(SoundManager.instance.long_source.isPlaying);

        // Each reel's overshoot ends with the stop sound; the last one also ends the long spin sound.
        string[] heard = new string[3];
        // Lowest y of sprite 0 seen at the moment each reel's Baraban tween is first found.
        float lowest = float.MaxValue;
        while (stopped.Count < 3)
        {
            EngineLoop.Step(Frame);
            foreach (UIBaraban baraban in slot.barabans)
            {
                TweenValue tween = baraban.GetComponent<TweenValue>();
                // Recorded once per reel, on the first frame its Baraban tween is present.
                if (tween != null && tween.method == UITweener.Method.Baraban && heard[baraban.id] == null)
                {
                    heard[baraban.id] = Fx + " " + SoundManager.instance.long_source.isPlaying;
                    lowest = Math.Min(lowest, baraban.GetSpriteById(0).transform.localPosition.y);
                }
            }
        }

        // Sprite 0 rests at 143.33, so dipping below 113.33 means it overshot by more than 30.
        Assert.True(lowest < 430.0f / 3 - 30.0f);
        // Reels report stopping in the order of slot.barabans.
        Assert.Equal(slot.barabans, stopped);
        // The third reel's stop comes after the long spin sound has ended.
        Assert.Equal(new[] { "Sounds/baraban True", "Sounds/baraban True", "Sounds/baraban False" }, heard);
        foreach (UIBaraban baraban in slot.barabans)
        {
            List<MarkInfo> result = slot.model.GetSpinResult().marks[baraban.id];
            for (int row = 0; row < 3; row++)
            {
                // Rows run top-down while the result list runs bottom-up, so row 0 holds
                // result[2].
                Assert.Same(result[2 - row], baraban.GetSpritesResult()[row].markInfo);
                Assert.Equal(baraban.GetSpriteLocalPosition(row).y, baraban.GetSpriteById(row).transform.localPosition.y, 2);
            }
            // The lead-in beside the result keeps empty and non-empty marks alternating.
            for (int id = 1; id < 4; id++)
            {
                Assert.NotEqual(baraban.GetSpriteById(id - 1).markInfo.markType == EExtraMarkType.empty, baraban.GetSpriteById(id).markInfo.markType == EExtraMarkType.empty);
            }
        }
    }

    [Fact]
    public void Stop_shortens_a_spin_unless_ProlongRotation_has_blocked_it()
    {
        EngineLoop.Step(Frame);
        int full = Land();
        slot.Spin();
        slot.Stop();
        int stoppedEarly = RunUntilStopped();
        slot.Spin();
        foreach (UIBaraban baraban in slot.barabans)
        {
            baraban.ProlongRotation(1.0f);
        }
        slot.Stop();
        int prolonged = RunUntilStopped();

        // 30 frames is half a second at 60 frames a second; a prolonged spin must run more than 45
        // frames, 0.75 s, past a full one.
        Assert.True(stoppedEarly < full - 30, stoppedEarly + " against " + full);
        Assert.True(prolonged > full + 45, prolonged + " against " + full);
    }

    [Theory]
    [InlineData("OnApplicationPause", true, false)]
    [InlineData("OnApplicationFocus", false, true)]
    public void The_reels_freeze_while_the_app_is_away_and_land_when_it_is_back(string message, bool away, bool back)
    {
        EngineLoop.Step(Frame);
        slot.Spin();
        Run(0.5f);
        // Pause with true or focus with false sends the app away; sprite 0 must not move for 3 s
        // and no reel may stop.
        EngineLoop.Broadcast(message, away);
        float y = slot.barabans[0].GetSpriteById(0).transform.localPosition.y;
        Run(3.0f);

        Assert.Equal(y, slot.barabans[0].GetSpriteById(0).transform.localPosition.y);
        Assert.Empty(stopped);
        EngineLoop.Broadcast(message, back);
        RunUntilStopped();
        // Row 0 is the top, so it holds the first reel's third result mark.
        Assert.Same(slot.model.GetSpinResult().marks[0][2], slot.barabans[0].GetSpritesResult()[0].markInfo);
    }
}
