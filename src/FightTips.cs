using UnityEngine;

/// <summary>
/// Shows battle notices in three stacked grids. Init must run before any notice is added, because
/// the add methods instantiate the loaded prefabs.
/// </summary>
public class FightTips : MonoBehaviour{
	
	public UIGrid grid;
	public UIGrid grid2;
	public UIGrid grid3;
	
	private GameObject fightTipsItemPrb;
	private GameObject fightTipsItem2Prb;
	private GameObject fightTipsItem3Prb;

	public void Init(){
		fightTipsItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.FightTipsItem) as GameObject;
		fightTipsItem2Prb = ResManager.LoadExist(Config.ComponentItemPath + Config.FightTipsItem2) as GameObject;
		fightTipsItem3Prb = ResManager.LoadExist(Config.ComponentItemPath + Config.FightTipsItem3) as GameObject;
	}
	
	/// <summary>
	/// Show sets the label text before its first yield, so the text is in place before Reposition
	/// lays out the grid.
	/// </summary>
	private void AddTips(bool isSelf, string str , int colorCount)
	{
		//voide add tips
		GameObject tips = NGUITools.AddChild(grid.gameObject, fightTipsItemPrb) as GameObject;
		GameManager.GetInstance().StartCoroutine(tips.GetComponent<FightTipsItem>().Show(isSelf,str,colorCount));
		grid.Reposition();
	}
	
	private void AddTips2(bool isSelf, string str , int colorCount)
	{
		//voide add tips
		GameObject tips =  NGUITools.AddChild(grid2.gameObject, fightTipsItem2Prb) as GameObject;
		GameManager.GetInstance().StartCoroutine(tips.GetComponent<FightTipsItem>().Show(isSelf,str,colorCount));
		grid2.Reposition();
	}
	
	private void AddTips3(string str , int colorCount , bool  isSelf = true)
	{
		//voide add tips
		GameObject tips =  NGUITools.AddChild(grid3.gameObject, fightTipsItem3Prb) as GameObject;
		GameManager.GetInstance().StartCoroutine(tips.GetComponent<FightTipsItem>().Show(isSelf,str,colorCount));
		grid3.Reposition();
	}
	
	/// <summary>
	/// For our own side, only the loss of the commander ship produces a notice; other losses stay
	/// silent.
	/// </summary>
	public void ShipDestory(WarShip ship,WarShip enemyShip,bool isSelf)
	{
		string info = string.Empty;
		if(isSelf)
		{
			if(ship.isCommaderShip)
			{
				//my ship{MyShipName} destroyed by {EnemyShipName} ,we are done ,just retreat now
				info = Config.ConfigString[177];
				info = info.Replace("{MyShipName}",ship.shipData.shipName);
				info = info.Replace("{EnemyShipName}",enemyShip.shipData.shipName);
				AddTips2(isSelf,info,2);
			}
		}
		else
		{
			// The message choice depends on whether the other ship is the commander ship. Both
			// names are filled the same way either way.
			if(enemyShip.isCommaderShip)
			{
				//Enemy ship {EnemyShipName} destroyed by {MyShipName} ,we have eliminated the master of the fleet
				info = Config.ConfigString[178];
			}
			else
			{
				//{MyShipName} destroyed by {EnemyShipName}
				info = Config.ConfigString[162];
			}
			
			info = info.Replace("{MyShipName}",ship.shipData.shipName);
			info = info.Replace("{EnemyShipName}",enemyShip.shipData.shipName);
			AddTips2(isSelf,info,2);
		}
	}
	
	/// <summary>
	/// unit must not be null. If ship or enemyShip is null, its placeholder is left in the text.
	/// </summary>
	public void ShipUnitDestory(WarShip ship ,WarShip enemyShip ,UnitDecorator unit , bool isSelf)
	{
		
		string info = string.Empty;
		if(isSelf)
		{
			//{MyShipName}'s{UnitName} destoried by {EnemyShipName}
			info = Config.ConfigString[163];
		}
		else
		{
			//{EnemyShipName}'s{UnitName} destoried by {MyShipName}
			info = Config.ConfigString[164];
		}
		
		if(ship != null)
		{
			info = info.Replace("{MyShipName}",ship.shipData.shipName);
		}
		if(enemyShip != null)
		{
			info  = info.Replace("{EnemyShipName}",enemyShip.shipData.shipName);
		}
		// Main guns get their id appended so several guns on one ship can be told apart.
		if(unit.GetType() == UnitType.MAINGUN )
		{
			info = info.Replace("{UnitName}",UnitInfo.GetUnitTypeName(unit.GetType()) + unit.id.ToString());
		}
		else
		{
			info = info.Replace("{UnitName}",UnitInfo.GetUnitTypeName(unit.GetType()));
		}
		
		if(unit.GetType() == UnitType.BOILER)
		{
			info += Config.ConfigString[204];
		}
		else if(unit.GetType() == UnitType.RADAR)
		{
			info += Config.ConfigString[203];
		}
		else if(unit.GetType() == UnitType.COMMANDERTOWER && ship != null && ship.shipData != null && ship.shipData.GetCaptain() != null && ship.shipData.GetCaptain().isDead)
		{
			if(isSelf)
			{
				//,our commander {CaptainName} is dead ,we need a new commander
				info +=  Config.ConfigString[165];
			}
			else
			{
				//and the commander {CaptainName} is dead ,he doesn't know how many men follow him just die
				info +=  Config.ConfigString[166];
			}
			info = info.Replace("{CaptainName}",ship.shipData.GetCaptain().officerInfo.name);
			
		}
		AddTips(isSelf,info,3);
	}
	
	public void ShipCaptainDestory(WarShip ship , Officer captain , bool isSelf)
	{
		string info = string.Empty;
		if(isSelf)
		{
			//,our commander is dead ,we need a new commander
			info =  Config.ConfigString[165];
		}
		else
		{
			//and the commander {CaptainName} is dead ,he doesn't know how many men follow him just die
			info =  Config.ConfigString[166];
		}
		info = info.Replace("{MyShipName}",ship.shipData.shipName);
		info = info.Replace("{EnemyShipName}",ship.shipData.shipName);
		info = info.Replace("{CaptainName}",captain.officerInfo.name);
		AddTips(isSelf,info,3);
	}
	
	public void AttackAllSpellHurt(WarShip ship , float hurtHp)
	{
		string info = string.Empty;
		
		info = Config.ConfigString[186];
		info = info.Replace("{EnemyShipName}",ship.shipData.shipName);
		// The damage is truncated toward zero, so 12.9 is shown as "12".
		info = info.Replace("{HP}",((int)hurtHp).ToString());
		AddTips3(info,2);
	}
	
	public void Clear()
	{
		// Passing true includes inactive items, so hidden notices are stopped as well.
		FightTipsItem[] tipsItem = GetComponentsInChildren<FightTipsItem>(true);
		if(tipsItem != null)
		{
			for(int i = 0 ; i < tipsItem.Length ; i++)
			{
				if(tipsItem[i] != null)
				{
					tipsItem[i].Stop();
				}
			}
		}
	}
	
}
