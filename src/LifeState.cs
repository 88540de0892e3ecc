/// <summary>
/// Life state of players, enemies and bodies; Alive is the default.
/// </summary>
public enum LifeState
{
    Alive,
    Die
}
