/// <summary>
/// What the transforming player turns into.
/// </summary>
public enum TransType
{
    portalSw,
    sw,
    trigger,
    ground
}
