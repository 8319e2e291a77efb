using UnityEngine;

/// <summary>
/// Targets a buff can apply to; ZHANJIAN is the BuffInfo default.
/// </summary>
public class BuffTargetDefine {
//	1.战舰（包括战舰基础属性、炮的属性）
	public const int ZHANJIAN = 1;
//	2.炮（对应单个炮的属性）
	public const int GUN = 2;
//	3.子弹（预留，没用）
	public const int GUNBULLET = 3;
//  4.指挥塔
	public const int COMANDERTOWE = 4;
//  5.锅炉
	public const int BOILER = 5;
//  6.雷达
	public const int RADAR = 6;
//  7.战舰所在岛
	public const int WARSHIPISLAND = 7;
}
