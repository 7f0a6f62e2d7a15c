/*
 * Checks how won paylines are presented after a spin. LandAWin rigs every reel to alternate empty
 * marks and cherries and spins until the manager has won lines. The tests then step frames with
 * Run and read the line objects, which are children of the slot named "Line" plus the line id,
 * along with the last effect sound and the components on mark sprites. The last test builds a
 * scene with no won lines by hand and follows the extra animation on wild, jackpot and sub-mark
 * sprites through its timed phases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LinesTests : SlotFixture
{
    [Fact]
    public void Won_lines_are_shown_one_by_one_then_the_extra_animation_starts_them_again()
    {
        LandAWin();
        SpinResult.WonLineInfo[] won = slot.model.GetSpinResult().GetWonLines().ToArray();
        // The manager holds the model's won lines, in the same order.
        Assert.Equal(won, slot.m_lines_manager.won_lines);

        // Each line in turn gets its line object, the win sound and a TweenMark on the sprite at
        // its row in each of the three reels; 1.05 s is enough to move on to the next line.
        foreach (SpinResult.WonLineInfo line in won)
        {
            Assert.NotNull(Line(line.line_id));
            Assert.Equal("Sounds/win_line", Fx);
            int[] rows = slot.model.lines_info[line.line_id].rows;
            for (int i = 0; i < 3; i++)
            {
                Assert.NotNull(slot.barabans[i].GetSpriteById(rows[i]).GetComponent<TweenMark>());
            }
            Run(1.05f);
        }
        // After the last line the first line's object is gone, and within 1.5 s more the cycle
        // shows it again.
        Assert.Null(Line(won[0].line_id));
        Run(1.5f);
        Assert.NotNull(Line(won[0].line_id));
    }

    [Fact]
    public void All_and_current_lines_show_at_once_and_a_change_empties_the_won_lines()
    {
        LandAWin();
        UILinesManager lines = slot.m_lines_manager;
        int before = slot.transform.childCount;
        lines.ShowAllLines();
        // ShowAllLines adds one child to the slot for each won line.
        Assert.Equal(before + lines.won_lines.Count, slot.transform.childCount);

        before = slot.transform.childCount;
        // Changing the number of lines in play clears the won lines and draws one line object per
        // line, the fourth named Line4.
        slot.model.player.lines_count = 4;
        Assert.Empty(lines.won_lines);
        Assert.Equal(before + 4, slot.transform.childCount);
        Assert.Equal("Line4", slot.transform.GetChild(before + 3).gameObject.name);

        lines.ShowWonLines();
        Assert.NotEmpty(lines.won_lines);
        // A bet change clears the won lines too, and so does starting a spin while they are shown.
        slot.model.player.bet = 2.0f;
        Assert.Empty(lines.won_lines);
        lines.ShowWonLines();
        slot.Spin();
        Assert.Empty(lines.won_lines);
    }

    [Fact]
    public void Without_won_lines_the_extra_animation_plays_on_the_special_marks_and_repeats()
    {
        EngineLoop.Step(Frame);
        MarkInfo wild = Find(m => m.markType == EExtraMarkType.wild);
        MarkInfo jackpotSub = Find(m => m.subMarkInfo != null && m.subMarkInfo.markType == EExtraMarkType.jackpot);
        // Reel 0 gets a wild carrying the jackpot sub-mark in id 0, a jackpot sub-mark in id 1 and
        // a plain sub-mark in id 2; reel 1 has a jackpot mark in id 0.
        UIBarabanSprite wildJackpot = slot.barabans[0].GetSpriteById(0);
        UIBarabanSprite jackpotBadge = slot.barabans[0].GetSpriteById(1);
        UIBarabanSprite otherBadge = slot.barabans[0].GetSpriteById(2);
        UIBarabanSprite jackpot = slot.barabans[1].GetSpriteById(0);
        UIBarabanSprite[] wilds = { slot.barabans[2].GetSpriteById(0), slot.barabans[2].GetSpriteById(1) };
        wildJackpot.markInfo = new MarkInfo { spriteName = wild.spriteName, markType = EExtraMarkType.wild, spriteAtlas = wild.spriteAtlas, blurspriteAtlas = wild.blurspriteAtlas, subMarkInfo = jackpotSub.subMarkInfo };
        jackpotBadge.markInfo = jackpotSub;
        otherBadge.markInfo = Find(m => m.subMarkInfo != null && m.subMarkInfo.markType == EExtraMarkType.none);
        jackpot.markInfo = Find(m => m.markType == EExtraMarkType.jackpot);
        // Two wilds on reel 2 run their own extra animations with values 1 and 2; they are
        // expected to settle on x5 and x10.
        for (int i = 0; i < 2; i++)
        {
            wilds[i].markInfo = wild;
            wilds[i].StartCoroutine(wilds[i].AnimateExtra(EExtraMarkType.wild, i + 1));
        }
        EngineLoop.Step(Frame);

        // No won lines: the manager hands over to the extra animation at once.
        slot.m_lines_manager.AnimateNextWonLine();
        Assert.Equal("mark_wild_x5", wildJackpot.spriteName);
        Assert.Equal("Sounds/wheel_click", Fx);
        // During the highlight the badges draw 10 above their resting depths, 17 and 16 against
        // the 7 and 6 checked later.
        Assert.Equal(17, wildJackpot.transform.GetChild(0).GetComponent<UISprite>().depth);
        Assert.Equal(16, jackpotBadge.transform.GetChild(0).GetComponent<UISprite>().depth);
        Assert.Equal(16, otherBadge.transform.GetChild(0).GetComponent<UISprite>().depth);
        // 0.6 s in, the jackpot badge is dimmed to half red, the other badge has grown from 0.6 to
        // 0.72 and the jackpot mark shines.
        Run(0.6f);
        Assert.Equal(0.5f, jackpotBadge.transform.GetChild(0).GetComponent<UISprite>().color.r, 1);
        Assert.Equal(0.72f, otherBadge.transform.GetChild(0).localScale.x, 2);
        Assert.True(jackpot.GetComponent<TweenMarkShine>().enabled);

        // By 1.5 s all of it is back at rest: depths 7 and 6, full colour, scale 0.6 and no shine.
        Run(0.9f);
        Assert.Equal(7, wildJackpot.transform.GetChild(0).GetComponent<UISprite>().depth);
        Assert.Equal(6, jackpotBadge.transform.GetChild(0).GetComponent<UISprite>().depth);
        Assert.Equal(1.0f, jackpotBadge.transform.GetChild(0).GetComponent<UISprite>().color.r);
        Assert.Equal(0.6f, otherBadge.transform.GetChild(0).localScale.x, 3);
        Assert.False(jackpot.GetComponent<TweenMarkShine>().enabled);

        // A second after its end each highlight runs again; a wild settles once.
        Run(1.0f);
        Assert.Equal("Sounds/mystery_win", Fx);
        // The wild with a jackpot badge may land on either multiplier, so it is only checked
        // against both names.
        Assert.Contains(wildJackpot.spriteName, new[] { "mark_wild_x5", "mark_wild_x10" });
        Assert.Equal(new[] { "mark_wild_x5", "mark_wild_x10" }, wilds.Select(s => s.spriteName));
        Assert.Equal(16, jackpotBadge.transform.GetChild(0).GetComponent<UISprite>().depth);
        Assert.True(jackpot.GetComponent<TweenMarkShine>().enabled);
        wildJackpot.StopAnimateExtra();
        // Stopping the extra animation puts the plain wild art back.
        Assert.Equal("mark_wild", wildJackpot.spriteName);
    }
}
