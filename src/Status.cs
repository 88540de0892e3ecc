/// <summary>
/// State of a switch, trigger or portal switch; Off is the default.
/// </summary>
public enum Status
{
    Off,
    On
}
