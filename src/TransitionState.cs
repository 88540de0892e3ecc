/// <summary>
/// Form of the transforming player of chapter 3: its own (normal) or transformed.
/// </summary>
public enum TransitionState
{
    normal,
    trans
}
