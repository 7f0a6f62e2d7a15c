// NGUI replacement: a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>
    /// Takes the sprite's size in its atlas.
    /// </summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sprite = atlas != null ? atlas.spriteList.Find(s => s.name == spriteName) : null;
        if (sprite != null)
        {
            width = sprite.width;
            height = sprite.height;
        }
    }
}
