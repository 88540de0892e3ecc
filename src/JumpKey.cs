/// <summary>
/// Jump button names of the touch controls, read with ToString().
/// </summary>
public enum JumpKey
{
    BigJump,
    SmallJump
}
