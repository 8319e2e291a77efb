/*
 * Channel codes with every value set by hand, so the order of members here means nothing. No two
 * members share a value, and zero, the default of this int-backed enum, names no member.
 */
using UnityEngine;

public enum ChannelType
{
    App_Store = 1,
    WPFULL = 4,
    Self = 100,
    Android_LJ = 8,
    Android_UC = 9,
    Android_Mi = 10,
    Android_BD = 11,
    Android_Tencent = 12,
    Android_360 = 13,
    WP_Gfinder = 14,
    Android_IappPay = 15,
    /// <summary>
    /// MicrosoftSDK is 17 and Android_Vivo is 16, so they sit out of numeric order.
    /// </summary>
    MicrosoftSDK = 17,
    Android_Vivo = 16,
    Android_Mzw = 18,
    Android_M4399 = 35,
    Android_Kugou = 38,
    Android_Xmwan = 49,
    Android_17huang = 50,
    Android_Ptbus = 52,
    Android_TTGame=53,
    Android_Media=57,
    Android_TieXue1=58,
    Android_TieXue2=59,
    Android_TieXue3=60,
    Android_TieXue4=61,
    Android_AiPai=70,
    Android_BD_GF=71,

    /// <summary>
    /// Codes jump into the hundreds here. 260 is kept apart from 261, which is used by
    /// Android_MoYouYou at the end.
    /// </summary>
    Android_KuaiYong=260,      //拇指玩
    Android_YouLong=173,       //游龙汇
    Android_AnZhi =113,        //安智汇
    Android_Huawei = 129,      //华为
    Android_Oppo = 148,        //Oppo
    Android_SongGang = 1001,   //嵩岗
    Android_FaceBook = 1002,   //FB

    Android_LanGang = 1101,    //兰港
    Android_DraviTra = 1200,      //木瓜
    Android_DraviTraFB = 1201,    //木瓜Facebook
    Android_YunOS = 1205,      //阿里云
    Android_CyteNia = 1220,      //新木头

    Android_VK = 1003,         //VK
    Android_Ucube = 1004,      //U立方
    Android_RusChengYou = 1005,//俄罗斯成由
    Android_RusPrivaLor = 1006,

    IOS_Facebook = 1011,
    IOS_VK = 1012,

    /// <summary>
    /// 10000 is the largest code in the enum.
    /// </summary>
    Android_Google = 10000,     //GP
    Android_Sj=1300,            //联运
    Android_SjFB = 1301,        //联运
    Android_EFun = 1400,        //EFUN

    Android_MoYouYou = 261,     //陌游游
    
}
