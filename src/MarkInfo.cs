/// <summary>
/// One mark of a reel strip: its art, its kind and what is drawn over or beside it.
/// </summary>
public class MarkInfo
{
    public class AnimationInfo
    {
        public UIAtlas atlas;
        public string prefix;
        public string sprite;
        public float dy;
    }

    public string spriteName;
    public UIAtlas spriteAtlas;
    // Always set, as the reels read it unchecked.
    public UIAtlas blurspriteAtlas;
    public EExtraMarkType markType;
    public bool in3places;
    public MarkInfo subMarkInfo;
    public AnimationInfo animationInfo;
}
