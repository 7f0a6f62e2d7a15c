/*
 * Checks which paylines the model counts as won. Each helper call replaces the reels' strips,
 * spins the model and returns the won line ids; a strip of a single mark fills every row of that
 * reel with it. Mark picks the plain variant of a mark, with no sub-mark and no animation, from
 * the first reel's default strip.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SlotModelTests
{
    readonly SlotModel model = new SlotModel();
    readonly List<MarkInfo> strip;

    public SlotModelTests()
    {
        strip = model.barabans[0].marks;
    }

    MarkInfo Mark(string spriteName)
    {
        return strip.First(m => m.spriteName == spriteName && m.subMarkInfo == null && m.animationInfo == null);
    }

    /// <summary>
    /// Reels past the given strips keep the strips they had.
    /// </summary>
    int[] WonLines(params List<MarkInfo>[] strips)
    {
        for (int i = 0; i < strips.Length; i++)
        {
            model.barabans[i].marks = strips[i];
        }
        model.Spin();
        return model.GetSpinResult().GetWonLines().Select(line => line.line_id).ToArray();
    }

    int[] WonLines(params string[] spriteNames)
    {
        // One single-mark strip per name, so each reel shows that mark on every row.
        return WonLines(spriteNames.Select(name => new List<MarkInfo> { Mark(name) }).ToArray());
    }

    [Fact]
    public void A_line_in_play_wins_on_one_mark_with_wilds_standing_in_and_never_on_empty_marks()
    {
        // All five lines are in play by default, so a winning pattern on every row wins every
        // line.
        int[] all = { 1, 2, 3, 4, 5 };
        Assert.Equal(all, WonLines("mark_cherry", "mark_wild", "mark_cherry"));
        Assert.Equal(all, WonLines("mark_wild", "mark_wild", "mark_wild"));
        Assert.Empty(WonLines("mark_cherry", "mark_bell", "mark_cherry"));
        Assert.Empty(WonLines("mark_empty", "mark_wild", "mark_wild"));

        // Seed 1 stops the first reel at its strip's start: the cherry comes first, on the bottom row.
        UnityEngine.Random.InitState(1);
        List<MarkInfo> bells = new List<MarkInfo> { Mark("mark_bell") };
        Assert.Equal(new[] { 1, 2, 4 }, WonLines(new List<MarkInfo> { Mark("mark_cherry"), Mark("mark_bell"), Mark("mark_bell") }, bells, bells));
        Assert.Same(Mark("mark_cherry"), model.GetSpinResult().marks[0][0]);

        model.player.lines_count = 2;
        Assert.Equal(new[] { 1, 2 }, WonLines("mark_bell", "mark_bell", "mark_bell"));
    }
}
