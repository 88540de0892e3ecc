/// <summary>
/// Display language; Chinese is the default.
/// </summary>
public enum Language
{
    Chinese,
    English
}
