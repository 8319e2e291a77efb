/// <summary>
/// Values 11 to 13 are skipped; hp is the current HP and healthVolume the maximum.
/// </summary>
public enum FightPropertyType : byte
{ 
    hp = 1,//当前血量 
    healthVolume = 2, // 生命值 
    atk = 3,//攻击力 
    hit = 4,//命中值	
    atkSpeed = 5,//攻速	 
    speed = 6,//航速 	
    range = 7,//射程 	
    dodge = 8,//闪避值 	
    crit = 9,//暴击值	 
    resistCrit = 10, //抗暴值 	
    reduction = 14,//伤害减免
    reductionPercent = 15,//百分比伤害减免
    critHurt = 16,//降低暴击盲孔
    
}
