/// <summary>
/// Byte-backed phases: implicit values 0 to 3, then UseSkill = 5, which leaves 4 unnamed.
/// </summary>
public enum FightStatus : byte
{
    Begin,
    Battle,
    Pause,
    End,
    UseSkill = 5
}
