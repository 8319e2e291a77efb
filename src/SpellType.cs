/// <summary>
/// AddProperty = 0 is the default; the values 16 to 19 are the carrier versions of attacks that
/// ships also use.
/// </summary>
public enum SpellType{
    AddProperty =0 ,
    SuShe=1,
    PoJiaDan=2 ,
    YuLei=3,
    JuJiZhiHuiTa=4, //集中置换
    XuanYun=5, //眩晕
    QunTiPaoJi =6,//群体炮击
    LiJiHuiFu=7,//立即恢复
    HuanManHuiFu=8,//缓慢恢复
    KongXi=9, //空袭
    HengPai=10,//横排
    ShuPai=11,//竖排
    SuShe2=12,//速射2
    AddPropertyDriving=13,//加护盾
    DestoryToLeast=14,//血最少的有几率炸掉
    DestoryToMost=15,//血最高的有几率炸掉
    AircraftCarrierLianShe=16,//航母连射
    AircraftCarrierHengPai=17,//航母横排
    AircraftCarrierShuPai=18,//航母竖排
    AircraftCarrierQunTi=19,//航母群体炮击

}
