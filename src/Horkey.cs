/// <summary>
/// Horizontal axis names of the touch controls, read with ToString().
/// </summary>
public enum Horkey
{
    BigHor,
    SmallHor
}
