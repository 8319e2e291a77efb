/*
 * Static description of one item type: tab and prop type, effect, quality, sell price, compose
 * cost and compose inputs, and the stages where it can be found.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackpackInfo
{
	public int id;
	
	public string name;
	public string description = string.Empty;

	public PropType typeId;
	public BackPackDataType clientTypeId;
	public int effect;				//效果（加精力，耐力...）
	public int effectTime;			//效果持续时间（单位：分钟）
	/// <summary>
	/// BackpackPanel shows the Use button only when this is 1.
	/// </summary>
	public int use;					//使用方式
    public int quality;
    public ushort needItemId;
    public string icon;
    public int sellCurrencyTypeId;	//出售带来的货币
    public int sellCurrencyNum;		//出售带来的货币数额
	public string guankaId;
	public string getDescription;
	
	public string composeGoodsIds; //合成物品需要的物品Id
	public string composeGoodsNums; //合成物品需要的物品数量
	
	public List<int> composeGoodsIdList = new List<int>();
	public List<int> composeGoodsNumList = new List<int>();

	public int composeGoldNum;      //合成物品需要的金钱
	
	public List<int> GuankaIds = new List<int>();

	/// <summary>
	/// Maps quality 0 to 5 to grey, white, green, cyan, purple and orange. Any other value falls
	/// back to white.
	/// </summary>
	public Color GetBorderColor()
	{
		switch (quality) 
		{
		case 0:
			return new Color(1.0f * 0.6f, 1.0f * 0.6f, 1.0f * 0.6f);
		case 1:
			return new Color(1.0f, 1.0f, 1.0f);
		case 2:
			return new Color(0.0f * 1.0f, 1.0f * 1.0f, 0.0f * 1.0f);
		case 3:
			return new Color(0.0f * 1.0f, 0.8f * 1.0f, 1.0f * 1.0f);
		case 4:
			return new Color(0.68f * 1.0f, 0.0f * 1.0f, 1.0f * 1.0f);
		case 5:
			return new Color(1.0f * 1.0f, 0.54f * 1.0f, 0.0f * 1.0f);
		default:
			return Color.white;
		}
	}
}
