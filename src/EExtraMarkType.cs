/// <summary>
/// none is an ordinary mark; empty marks sit between the others on a strip.
/// </summary>
public enum EExtraMarkType
{
    none,
    empty,
    wild,
    jackpot
}
