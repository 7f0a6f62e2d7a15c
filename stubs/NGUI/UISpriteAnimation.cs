// NGUI replacement: plays, on the UISprite of its object, the atlas sprites whose names start with
// namePrefix, in name order.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix;
    public bool loop = true;
    public int framesPerSecond = 30;

    float m_time;

    public void ResetToBeginning()
    {
        m_time = 0.0f;
    }

    void Update()
    {
        UISprite sprite = GetComponent<UISprite>();
        List<string> frames = sprite.atlas.GetListOfSprites().FindAll(s => s.StartsWith(namePrefix));
        if (frames.Count == 0)
        {
            return;
        }
        frames.Sort(string.CompareOrdinal);
        int frame = (int)(m_time * framesPerSecond);
        sprite.spriteName = frames[loop ? frame % frames.Count : Math.Min(frame, frames.Count - 1)];
        m_time += Time.deltaTime;
    }
}
