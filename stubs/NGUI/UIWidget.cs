// NGUI replacement: a widget of the interface, with its colour, depth and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width;
    public int height;

    protected virtual void Awake()
    {
    }

    void Start()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {
    }

    public virtual void MakePixelPerfect()
    {
    }
}
