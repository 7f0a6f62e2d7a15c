// NGUI replacement: helpers that build widgets.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A new child of parent showing spriteName of atlas at depth.
    /// </summary>
    public static UISprite AddSprite(GameObject parent, UIAtlas atlas, string spriteName, int depth)
    {
        GameObject go = new GameObject(spriteName);
        go.transform.parent = parent.transform;
        UISprite sprite = go.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.depth = depth;
        return sprite;
    }
}
