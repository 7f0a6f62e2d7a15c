// NGUI replacement: a set of sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public List<string> GetListOfSprites()
    {
        return spriteList.ConvertAll(s => s.name);
    }
}
