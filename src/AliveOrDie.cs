/// <summary>
/// Anything that can die and be revived: players, enemies and bodies. GameManager puts State back
/// to InitialState when a level restarts.
/// </summary>
public interface AliveOrDie
{
    LifeState State { get; set; }
    LifeState InitialState { get; set; }
    void OnLifeOver();
    void JumpLifeOver();
    void OnRevive();
}
