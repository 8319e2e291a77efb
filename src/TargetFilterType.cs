/// <summary>
/// Self = 1, and the members after it count up from there.
/// </summary>
public enum TargetFilterType : byte
{
    Self =1,
    SelfOne ,
    SelfAll ,
    EnemyOne ,
    EnemyAll ,
    EnemyHorizontal, //敌方单列所有目标
    EnemyVertical, //敌方单行所有目标 
    SelfHorizontal, //自身单列
    SelfVertical, //己方单行
    EnemyHpLeast,//敌方血量最少
    EnemyHpMost,//血量最多
   
}
