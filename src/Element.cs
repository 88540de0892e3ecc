/// <summary>
/// Element property of chapter 1; normal is the default.
/// </summary>
public enum Element
{
    normal,
    fire,
    water
}
