/*
 * Checks where reel sprites are laid out and how a reel reports its geometry. GenerateBaraban is
 * called directly on a few model marks to test size and spacing for each rotation direction. The
 * other tests let the fixture's slot spin and land, then compare row positions, sprite ids and
 * result marks against one another. GetVisibleCoeffs is probed by moving one sprite past the
 * reel's top and bottom edges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LayoutTests : SlotFixture
{
    [Fact]
    public void GenerateBaraban_lays_the_first_mark_lowest_and_refuses_no_direction()
    {
        // Five marks, more than the three on screen, so the laid-out strip reaches past the
        // visible area.
        List<MarkInfo> marks = slot.model.barabans[0].marks.GetRange(0, 5);
        BarabanInfo bi = new BarabanInfo { rotate_direction = ERotateDirection.Down, marks_on_screen = 3 };
        UIBaraban baraban = UIBarabanTools.GenerateBaraban(bi, slot, marks);

        // With three marks on screen the reel is 150 wide and 430 high; the expected spacing is
        // 430 / 3 ≈ 143.33, centred on zero.
        Assert.Equal(150.0f, baraban.visible_size.x);
        Assert.Equal(430.0f, baraban.visible_size.y);
        float[] ys = { -286.67f, -143.33f, 0.0f, 143.33f, 286.67f };
        for (int i = 0; i < marks.Count; i++)
        {
            // Ids run top-down, so marks[0] sits in sprite id 4 at -286.67, the lowest place, and
            // marks[4] sits in id 0 at 286.67.
            UIBarabanSprite sprite = baraban.GetSpriteById(marks.Count - 1 - i);
            Assert.Equal(ys[i], sprite.transform.localPosition.y, 2);
            Assert.Same(marks[i], sprite.markInfo);
        }

        // A reel with no rotation direction cannot be laid out, so GenerateBaraban must throw.
        bi.rotate_direction = ERotateDirection.None;
        Assert.Throws<Exception>(() => UIBarabanTools.GenerateBaraban(bi, slot, marks));
    }

    [Theory]
    [InlineData(ERotateDirection.Up, 5, 500.0f, 300.0f, 200.0f)]
    [InlineData(ERotateDirection.Left, 7, 710.0f, -85.71f, -64.29f)]
    [InlineData(ERotateDirection.Right, 4, 430.0f, 93.75f, 56.25f)]
    public void Reel_height_follows_marks_on_screen_and_marks_start_at_finish(ERotateDirection direction, int marks_on_screen, float height, float first, float second)
    {
        BarabanInfo bi = new BarabanInfo { rotate_direction = direction, marks_on_screen = marks_on_screen };
        UIBaraban baraban = UIBarabanTools.GenerateBaraban(bi, slot, slot.model.barabans[0].marks.GetRange(0, 2));

        // For Up with five marks on screen the height is 500 and the two sprites sit 100 apart,
        // 500 / 5.
        Assert.Equal(height, baraban.visible_size.y);
        Vector3[] positions = { baraban.GetSpriteById(1).transform.localPosition, baraban.GetSpriteById(0).transform.localPosition };
        // Only Up is vertical among these cases, so Left and Right are read on x.
        bool vertical = direction == ERotateDirection.Up;
        Assert.Equal(first, vertical ? positions[0].y : positions[0].x, 2);
        Assert.Equal(second, vertical ? positions[1].y : positions[1].x, 2);
    }

    [Fact]
    public void Rows_ids_and_results_agree_on_where_the_landed_marks_are()
    {
        EngineLoop.Step(Frame);
        Land();
        UIBaraban baraban = slot.barabans[2];
        List<UIBarabanSprite> shown = baraban.GetSpritesResult();

        Assert.Equal(3, shown.Count);
        for (int row = 0; row < 3; row++)
        {
            // Row 0 is the top: 430 / 3 * (1 - row) gives 143.33, 0 and -143.33 for rows 0 to 2.
            float y = 430.0f / 3 * (1 - row);
            Assert.Equal(y, baraban.GetSpriteLocalPosition(row).y, 2);
            // GetSpritePosition gives x 160 for the third reel, while its y equals the local row
            // y.
            Assert.Equal(160.0f, baraban.GetSpritePosition(row).x);
            Assert.Equal(y, baraban.GetSpritePosition(row).y, 2);
            Assert.Same(baraban.GetSpriteById(row), shown[row]);
            Assert.Equal(row, baraban.GetIdBySprite(shown[row]));
            Assert.Equal(y, shown[row].transform.localPosition.y, 2);
        }
        // A sprite from another reel is not found and gives -1.
        Assert.Equal(-1, baraban.GetIdBySprite(slot.barabans[0].GetSpriteById(0)));
        Assert.Equal(slot.model.GetSpinResult().marks[2], baraban.GetMarksResult());
    }

    [Fact]
    public void GetVisibleCoeffs_gives_the_parts_cut_off_a_Down_reel_only()
    {
        EngineLoop.Step(Frame);
        UIBaraban baraban = slot.barabans[0];
        Transform trans = baraban.GetSpriteById(0).transform;
        // Makes the sprite 143 high, about one row.
        trans.localScale = new Vector3(1.0f, 143.0f);

        trans.localPosition = new Vector3(0.0f, 200.0f);
        // At y 200 the sprite spans 128.5 to 271.5; the 430-high reel shows up to 215, so 56.5 /
        // 143 ≈ 0.395 of it is cut at the top, given in yMax.
        Rect top = UIBarabanTools.GetVisibleCoeffs(baraban, trans);
        trans.localPosition = new Vector3(0.0f, -200.0f);
        // At y -200 the same 0.395 is cut at the bottom and is given in yMin, while the other edge
        // stays 0.
        Rect bottom = UIBarabanTools.GetVisibleCoeffs(baraban, trans);

        Assert.Equal(0.395f, top.yMax, 3);
        Assert.Equal(0.0f, top.yMin);
        Assert.Equal(0.395f, bottom.yMin, 3);
        Assert.Equal(0.0f, bottom.yMax, 3);
        // A null reel and a reel turning Up both give an empty Rect.
        Assert.Equal(new Rect(), UIBarabanTools.GetVisibleCoeffs(null, trans));
        baraban.rotateDirection = ERotateDirection.Up;
        Assert.Equal(new Rect(), UIBarabanTools.GetVisibleCoeffs(baraban, trans));
    }
}
