/// <summary>
/// The way a reel scrolls. None is not a direction: UIBaraban.Generate refuses it.
/// </summary>
public enum ERotateDirection
{
    None,
    Down,
    Up,
    Left,
    Right
}
