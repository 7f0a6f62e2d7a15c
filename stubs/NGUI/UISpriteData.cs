// NGUI replacement: one sprite of an atlas.
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
