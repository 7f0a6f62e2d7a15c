/*
 * Static helpers that build reels and their sprites and do the geometry for UIBaraban.
 * GenerateBaraban sizes a reel from its mark count and calls UIBaraban.Generate, which runs
 * CalcProperties for the visible box and the wrap points, then GenerateSprite for each initial
 * mark. While spinning, UIBaraban.RotationEvent calls CheckSpritePosition on each sprite to wrap
 * it from finish back to start. Layout and wrapping handle all four directions, while
 * GetVisibleCoeffs covers only Down.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBarabanTools
{
    public static UIBarabanSprite GenerateSprite(UIBaraban baraban, BarabanInfo barabanInfo, MarkInfo markInfo, int idx)
    {
        GameObject go = new GameObject("BarabanSprite");
        go.transform.parent = baraban.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        UIBarabanSprite sprite = go.AddComponent<UIBarabanSprite>();

        // markInfo is assigned before atlas; UIBarabanSprite.OnStart assigns it again once the
        // sprite starts.
        sprite.markInfo = markInfo;

        sprite.atlas = markInfo.spriteAtlas;
        sprite.spriteName = markInfo.spriteName;
        sprite.MakePixelPerfect();

        Vector3 localPosition = Vector3.zero;
        float deltaY = 0;
        float deltaX = 0;

        // Rows are laid out from finish_position back toward start, one cell (visible length /
        // sprite_count) per index: on a Down reel 430 high with 3 rows, idx 0 sits at -286.67 and
        // idx 3 at 143.33.
        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                deltaY = baraban.visible_size.y / baraban.sprite_count;
                localPosition.y = baraban.finish_position.y + deltaY * idx;
                break;
            case ERotateDirection.Up:
                deltaY = baraban.visible_size.y / baraban.sprite_count;
                localPosition.y = baraban.finish_position.y - deltaY * idx;
                break;
            case ERotateDirection.Left:
                deltaX = baraban.visible_size.x / baraban.sprite_count;
                localPosition.x = baraban.finish_position.x + deltaX * idx;
                break;
            case ERotateDirection.Right:
                deltaX = baraban.visible_size.x / baraban.sprite_count;
                localPosition.x = baraban.finish_position.x - deltaX * idx;
                break;
        }

        sprite.transform.localPosition = localPosition;


        return sprite;
    }

    public static void CalcProperties(UIBaraban baraban)
    {
        // Visible box centred on the reel's origin, used by GetVisibleCoeffs.
        baraban.visible_rect = new Rect
        {
            xMin = -baraban.visible_size.x * 0.5f,
            yMin = -baraban.visible_size.y * 0.5f,
            xMax = baraban.visible_size.x * 0.5f,
            yMax = baraban.visible_size.y * 0.5f
        };

        float deltaX = 0;
        float deltaY = 0;
        // Start and finish lie half a cell beyond opposite edges of the box, so one loop spans
        // sprite_count + 1 cells: height 430 with 3 rows gives a cell of 143.33, start 286.67 and
        // finish -286.67, a span of 573.33.
        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                deltaY = baraban.visible_size.y / baraban.sprite_count;
                baraban.start_position.y = baraban.visible_size.y * 0.5f + deltaY * 0.5f;
                baraban.finish_position.y = -(baraban.visible_size.y * 0.5f) - deltaY * 0.5f;
                break;
            case ERotateDirection.Up:
                deltaY = baraban.visible_size.y / baraban.sprite_count;
                baraban.start_position.y = -(baraban.visible_size.y * 0.5f) - deltaY * 0.5f;
                baraban.finish_position.y = baraban.visible_size.y * 0.5f + deltaY * 0.5f;
                break;
            case ERotateDirection.Left:
                deltaX = baraban.visible_size.x / baraban.sprite_count;
                baraban.start_position.x = baraban.visible_size.x * 0.5f + deltaX * 0.5f;
                baraban.finish_position.x = -(baraban.visible_size.x * 0.5f) - deltaX * 0.5f;
                break;
            case ERotateDirection.Right:
                deltaX = baraban.visible_size.x / baraban.sprite_count;
                baraban.start_position.x = -(baraban.visible_size.x * 0.5f) - deltaX * 0.5f;
                baraban.finish_position.x = baraban.visible_size.x * 0.5f + deltaX * 0.5f;
                break;
        }
    }

    /// <summary>
    /// For a Down reel, returns how much of trans sticks out below (yMin) and above (yMax) the
    /// visible box, as fractions of trans.localScale.y. Sides that fit give zero, and null inputs
    /// or other directions give all zero. Example: y 200 with scale 143.33 ends at 271.67, which is
    /// 56.67 past the top edge at 215, so yMax is about 0.395.
    /// </summary>
    public static Rect GetVisibleCoeffs(UIBaraban baraban, Transform trans)
    {
        Rect rect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);

        if (baraban == null || trans == null) return rect;

        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                float startY = trans.localPosition.y - trans.localScale.y * 0.5f;
                float endY = trans.localPosition.y + trans.localScale.y * 0.5f;

                if (startY <= baraban.visible_rect.yMin)
                {
                    rect.yMin = (baraban.visible_rect.yMin - startY) / trans.localScale.y;
                }

                if (endY >= baraban.visible_rect.yMax)
                {
                    rect.yMax = (endY - baraban.visible_rect.yMax) / trans.localScale.y;
                }

                Debug.LogWarning(rect.yMin);
                break;
        }

        return rect;
    }

    public static UIBaraban GenerateBaraban(BarabanInfo bi, UISlotController parent, List<MarkInfo> initMarks)
    {
        GameObject go = new GameObject("Baraban" + bi.id);
        go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = bi.pos;

        UIBaraban baraban = go.AddComponent<UIBaraban>();

        baraban.id = bi.id;
        baraban.rotateDirection = bi.rotate_direction;
        baraban.sprite_count = bi.marks_on_screen;
        // Taller visible areas for reels that show more marks, while the width stays 150.
        if (baraban.sprite_count >= 7){
            baraban.visible_size = new Vector2(150, 710);
        } else if (baraban.sprite_count >= 5 ){
            baraban.visible_size = new Vector2(150, 500);
        } else {
            baraban.visible_size = new Vector2(150, 430);
        }

        // The fields CalcProperties reads are all set above, because Generate uses them
        // immediately.
        baraban.Generate(initMarks, bi);

        return baraban;
    }

    /// <summary>
    /// A sprite that passes finish_position is moved to start_position carrying its overshoot,
    /// which keeps the spacing: y -290 with finish -286.67 lands at 283.33. Returning true tells
    /// the caller to give the sprite a new mark.
    /// </summary>
    public static bool CheckSpritePosition(UIBarabanSprite sprite, UIBaraban baraban)
    {
        bool isNeedShuffle = false;

        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                if (sprite.transform.localPosition.y <= baraban.finish_position.y)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    isNeedShuffle = true;
                }
                break;
            case ERotateDirection.Up:
                if (sprite.transform.localPosition.y >= baraban.finish_position.y)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    isNeedShuffle = true;
                }
                break;
            case ERotateDirection.Left:
                if (sprite.transform.localPosition.x <= baraban.finish_position.x)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    isNeedShuffle = true;
                }
                break;
            case ERotateDirection.Right:
                if (sprite.transform.localPosition.x >= baraban.finish_position.x)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    isNeedShuffle = true;
                }
                break;
        }

        return isNeedShuffle;
    }
}
