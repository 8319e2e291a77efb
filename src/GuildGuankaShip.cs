/// <summary>
/// Holds one ship slot of a guild stage, with derived fight power, config info and hit-point
/// ratios.
/// </summary>
public class GuildGuankaShip {
	public int infoId;
	public int pos;
	public int hp;

	public AbsWarship ship;
	public int RestHp;
	public int mFightPower;
	public int hpVolume;

	public int fightPower {
		get {
			if (ship != null)
			{
				return ship.GetFightProperty().fightPower;
			}
			return mFightPower;
		}
	}

	public WarshipInfo warshipInfo {
		get {
			return WarshipPool.GetWarshipInfo(infoId);
		}
	}

	/// <summary>
	/// Both ratios divide by 10000, so hp 7500 gives 0.75; GetDamageHp of 7500 minus RestHp 3000
	/// gives 4500.
	/// </summary>
	public float hpPercent {
		get {
			return this.hp*1.0f/10000;
		}
	}
	public float RestHpPercent {
		get {
			return this.RestHp*1.0f/10000;
		}
	}
	//					伤害量
	public int GetDamageHp()
	{
		return this.hp - this.RestHp;
	}
}
