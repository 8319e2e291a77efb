/*
 * Holds a camp and its fight property; Clear resets them to Self and a fresh property.
 */
using UnityEngine;

public class PvpPlusFightProperty {
	
	public FightCamp plusFightCamp;
	
	public FightProperty fightProperty = new FightProperty();
	
	public void Clear()
	{
		plusFightCamp = FightCamp.Self;
		fightProperty = new FightProperty();
	}
}
