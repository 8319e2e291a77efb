/// <summary>
/// Property change sources numbered 1 to 7, so the value 0 is unnamed.
/// </summary>
public enum PropertyChangeSource{
	UnitLvUp=1,
    EquipCaptain=2,
    EquipSailor=3,
    CaptainSkillLvUp=4,
    SailorLvUp=5,
    OpenCaptainSkill=6,
    WarshipReform = 7
}
