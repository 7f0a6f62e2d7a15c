using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reel of the model. Its strip alternates empty and non-empty marks and has an even length
/// other than marks_on_screen + 1.
/// </summary>
public class BarabanInfo
{
    public int id;
    public Vector3 pos;
    public ERotateDirection rotate_direction;
    public int marks_on_screen;
    public List<MarkInfo> marks = new List<MarkInfo>();
}
