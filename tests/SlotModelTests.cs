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

    int[] WonLines(params string[] spriteNames)
    {
        for (int i = 0; i < spriteNames.Length; i++)
        {
            MarkInfo mark = strip.First(m => m.spriteName == spriteNames[i] && m.subMarkInfo == null && m.animationInfo == null);
            model.barabans[i].marks = new List<MarkInfo> { mark, mark };
        }
        model.Spin();
        return model.GetSpinResult().GetWonLines().Select(line => line.line_id).ToArray();
    }

    [Fact]
    public void A_line_in_play_wins_on_one_mark_with_wilds_standing_in_and_never_on_empty_marks()
    {
        int[] all = { 1, 2, 3, 4, 5 };

        Assert.Equal(all, WonLines("mark_cherry", "mark_wild", "mark_cherry"));
        Assert.Equal(all, WonLines("mark_wild", "mark_wild", "mark_wild"));
        Assert.Empty(WonLines("mark_cherry", "mark_bell", "mark_cherry"));
        Assert.Empty(WonLines("mark_empty", "mark_wild", "mark_wild"));
        model.player.lines_count = 2;
        Assert.Equal(new[] { 1, 2 }, WonLines("mark_bell", "mark_bell", "mark_bell"));
    }
}
