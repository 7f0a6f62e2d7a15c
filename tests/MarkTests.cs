/*
 * Checks how a reel sprite draws its mark: sub-mark badges, tilt, spin blur and the win animation.
 * Each change of markInfo is followed by one frame before the sprite is read, and Child expects
 * exactly one child sprite holding the badge. The tilt test freezes a spinning reel with
 * OnApplicationPause so the moving sprites can be read, then resumes it and lets it land.
 */
using UnityEngine;
using Xunit;

public class MarkTests : SlotFixture
{
    /// <summary>
    /// Asserts a single child, so a badge left over from an earlier mark fails here.
    /// </summary>
    static UISprite Child(UIBarabanSprite sprite)
    {
        Assert.Equal(1, sprite.transform.childCount);
        return sprite.transform.GetChild(0).GetComponent<UISprite>();
    }

    [Fact]
    public void A_sub_mark_is_drawn_by_its_kind_and_replaced_with_the_mark()
    {
        EngineLoop.Step(Frame);
        UIBarabanSprite sprite = slot.barabans[0].GetSpriteById(1);
        MarkInfo jackpotSub = Find(m => m.subMarkInfo != null && m.subMarkInfo.markType == EExtraMarkType.jackpot);
        MarkInfo otherSub = Find(m => m.subMarkInfo != null && m.subMarkInfo.markType == EExtraMarkType.none);
        MarkInfo wild = Find(m => m.markType == EExtraMarkType.wild);
        MarkInfo wildJackpot = new MarkInfo { spriteName = wild.spriteName, markType = EExtraMarkType.wild, spriteAtlas = wild.spriteAtlas, blurspriteAtlas = wild.blurspriteAtlas, subMarkInfo = jackpotSub.subMarkInfo };

        // A jackpot badge draws at depth 6, one above its mark at 5, at scale 1.3.
        sprite.markInfo = jackpotSub;
        EngineLoop.Step(Frame);
        Assert.Equal("sub_jackpot", Child(sprite).spriteName);
        Assert.Equal(6, Child(sprite).depth);
        Assert.Equal(1.3f, Child(sprite).transform.localScale.x);
        Assert.Equal(5, sprite.depth);

        // On a wild the badge goes to 7 and the wild itself to 8, above its badge.
        sprite.markInfo = wildJackpot;
        EngineLoop.Step(Frame);
        Assert.Equal(7, Child(sprite).depth);
        Assert.Equal(8, sprite.depth);

        // Any other badge shows as sub_x2 at scale 0.6, offset 30 right and 50 down.
        sprite.markInfo = otherSub;
        EngineLoop.Step(Frame);
        Assert.Equal("sub_x2", Child(sprite).spriteName);
        Assert.Equal(6, Child(sprite).depth);
        Assert.Equal(0.6f, Child(sprite).transform.localScale.x);
        Assert.Equal(30.0f, Child(sprite).transform.localPosition.x);
        Assert.Equal(-50.0f, Child(sprite).transform.localPosition.y);

        // A mark without a sub-mark drops the badge child and returns to depth 5.
        sprite.markInfo = wild;
        EngineLoop.Step(Frame);
        Assert.Equal(0, sprite.transform.childCount);
        Assert.Equal(5, sprite.depth);
    }

    [Fact]
    public void Marks_tilt_by_height_and_show_blurred_art_only_while_spinning()
    {
        EngineLoop.Step(Frame);
        slot.Spin();
        Run(0.3f);
        // Pausing holds the reel mid-spin so the moving sprites can be read.
        EngineLoop.Broadcast("OnApplicationPause", true);
        EngineLoop.Step(Frame);
        for (int id = 0; id < 4; id++)
        {
            UIBarabanSprite sprite = slot.barabans[0].GetSpriteById(id);
            // The tilt is 95° per 360 of height: a sprite at y 143.33 leans about 37.82°. Empty
            // marks keep their normal atlas even while spinning.
            Assert.Equal(95.0f * sprite.transform.localPosition.y / 360.0f, sprite.transform.rotation.eulerAngles.x, 3);
            MarkInfo mark = sprite.markInfo;
            Assert.Same(mark.markType == EExtraMarkType.empty ? mark.spriteAtlas : mark.blurspriteAtlas, sprite.atlas);
        }

        EngineLoop.Broadcast("OnApplicationPause", false);
        RunUntilStopped();
        for (int id = 0; id < 4; id++)
        {
            UIBarabanSprite sprite = slot.barabans[0].GetSpriteById(id);
            Assert.Equal(95.0f * sprite.transform.localPosition.y / 360.0f, sprite.transform.rotation.eulerAngles.x, 3);
            Assert.Same(sprite.markInfo.spriteAtlas, sprite.atlas);
        }

        UIBarabanSprite top = slot.barabans[0].GetSpriteById(0);
        // A mark flagged in3places tilts only 27° per 360 of height, about 10.75° at y 143.33.
        top.markInfo = new MarkInfo { spriteName = "mark_bell", spriteAtlas = top.atlas, blurspriteAtlas = top.atlas, in3places = true };
        top.SetRotation();
        Assert.Equal(27.0f * top.transform.localPosition.y / 360.0f, top.transform.rotation.eulerAngles.x, 3);
    }

    [Fact]
    public void A_won_mark_pulses_and_plays_its_frames_until_the_next_spin()
    {
        EngineLoop.Step(Frame);
        UIBaraban baraban = slot.barabans[0];
        UIBarabanSprite sprite = baraban.GetSpriteById(1);
        sprite.markInfo = Find(m => m.animationInfo != null);

        // The win animation enables a TweenMark on the sprite and adds an "Animation" object to
        // the reel, not to the sprite, at the sprite's height.
        baraban.AnimateSprite(1);
        UISpriteAnimation frames = baraban.GetComponentInChildren<UISpriteAnimation>();
        Assert.True(sprite.GetComponent<TweenMark>().enabled);
        Assert.Equal("Animation", frames.gameObject.name);
        Assert.Same(baraban.transform, frames.transform.parent);
        Assert.Equal(sprite.transform.localPosition.y, frames.transform.localPosition.y);
        EngineLoop.Step(Frame);
        Assert.Equal("seven_0", frames.GetComponent<UISprite>().spriteName);
        // After 0.2 s the frames are on seven_3, the mark shows its win art and has grown past
        // 1.1.
        Run(0.2f);
        Assert.Equal("mark_seven_win", sprite.spriteName);
        Assert.Equal("seven_3", frames.GetComponent<UISprite>().spriteName);
        Assert.True(sprite.transform.localScale.x > 1.1f);

        // A new spin restores the normal art at once; Destroy only takes effect at the end of a
        // frame, so the animation object is checked one frame later, where a destroyed object
        // reads as false.
        slot.Spin();
        Assert.Equal("mark_seven", sprite.spriteName);
        EngineLoop.Step(Frame);
        Assert.False(frames);
        Assert.Null(sprite.GetComponent<TweenMark>());
    }
}
