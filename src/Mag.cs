/// <summary>
/// Magnet pole of chapter 2; normal (no pole) is the default.
/// </summary>
public enum Mag
{
    normal,
    N,
    S
}
