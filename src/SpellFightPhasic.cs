/// <summary>
/// Activation phases start at 1.
/// </summary>
public enum SpellFightPhasic : byte
{
    EVENT_CAPTAIN_ON_SHIP=1,// 舰船上有指挥官技能激活完成时 
    EVENT_SHIP_ENTER_FIGHT_SCENE=2,//舰船进入战斗场景时
    EVENT_CALL=3// 恢复时 
}
