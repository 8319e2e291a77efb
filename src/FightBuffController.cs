/*
 * Owns a ship's buff chain. fightBuff is the head of a decorator chain rooted in a BuffComponent,
 * and each new buff wraps the current head. AddFightBuff picks the decorator type from the first
 * effect of the buff's promotion-level list. It then balances at the Immediate stage and
 * recalculates the ship's fight properties. Reset tears the chain down and rebuilds an empty one.
 * UpdateBalace re-runs the Immediate balance after enough buff time has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FightBuffController {

	/// <summary>
	/// Buff-time units that must be exceeded between periodic rebalances in UpdateBalace.
	/// </summary>
	public const int BUFF_TIME = 1;

	private AbsFightBuff fightBuff;

	private MySprite sprite;

    /// <summary>
    /// Buff time of the last periodic rebalance.
    /// </summary>
    public int buffTime;

	public FightBuffController(MySprite sprite){
		Init(sprite);
	}

	public AbsFightBuff GetFightBuff(){
		return fightBuff;
	}

	public void SetFightBuff(AbsFightBuff fightBuff){
		this.fightBuff = fightBuff;
	}

	public void Init(MySprite sprite){

		this.sprite = sprite;

		// An existing chain is kept, so calling Init again only rebinds the sprite field.
		if(fightBuff == null){
			fightBuff = new BuffComponent();
			fightBuff.SetTargetSprite(this.sprite);
		}
	}

	public void Reset(){

		if(fightBuff != null){

			// Effects are removed before the chain is dropped so that their stat changes are
			// undone on the ship.
			fightBuff.RemoveAllEffect();

			fightBuff = null;
		}

		fightBuff = new BuffComponent();
		
		fightBuff.SetTargetSprite(sprite);

		// Clears any leftover buff stat totals before recalculating the ship.
		sprite.buffAddFightProperty = new FightProperty();
		
		((AbsWarship)sprite).ReSetFightProperty();
	}

	public bool CheckBuffKind(int buffKindId){

		return fightBuff.CheckBuffKind(buffKindId);
	}

	public void AddFightBuff(MySprite sourceSprite , SpellForPlayer spell , BuffInfo buffInfo){

		try {
				// Only the first effect of the list selects the decorator type. Each decorator
				// then reads its own values from the spell.
				List<BuffEffectInfo> buffEffectInfoList = buffInfo.GetBuffEffectInfoList(spell.captainPrometLv);

				BuffEffectInfo buffEffectInfo = buffEffectInfoList[0];

				int effectProperty = buffEffectInfo.effectPropertyId;

				if(effectProperty == SpellForPlayer.HEAL)
				{
						// A HEAL buff with durationTime -1 heals once; any other duration heals
						// over time.
						if(buffInfo.durationTime == -1)
						{
								fightBuff = new HealOnetimeBuff(fightBuff,spell,buffInfo, sourceSprite);
						}
						else
						{
								fightBuff = new HealDurationBuff(fightBuff,spell,buffInfo, sourceSprite);
						}
				}
				
				if(effectProperty == SpellForPlayer.SINGLE_LOSSING)
				{
						fightBuff = new DamageOnetimesBuff(fightBuff,spell,buffInfo, sourceSprite);
				}

				if(effectProperty == SpellForPlayer.CONTINUE_LOSSING)
				{
						fightBuff = new DamageDurationBuff(fightBuff,spell,buffInfo, sourceSprite);
				}

				if(effectProperty == SpellForPlayer.ATTACK || effectProperty == SpellForPlayer.HP ||
						effectProperty == SpellForPlayer.HIT || effectProperty == SpellForPlayer.ATTACK_SPEED
						||effectProperty == SpellForPlayer.SPEED || effectProperty == SpellForPlayer.RANGE ||
						effectProperty == SpellForPlayer.DODGE || effectProperty == SpellForPlayer.CRIT 
						|| effectProperty == SpellForPlayer.RESIST_CRIT || effectProperty == SpellForPlayer.DAMAGE_REGIONS )
				{
						bool canAdditional = false;//解决瞄准镜以及战术buff不叠加的问题
						// A timed stat buff whose id is already on the chain as a timed
						// AdditionalBuff restarts that buff's timer instead of adding a second
						// copy.
						if(buffInfo.durationTime>0)
						{
								AbsFightBuff tempBuff = GetFightBuff().GetSameBuff(buffInfo.id);
								if(tempBuff != null && tempBuff is AdditionalBuff)
								{
										AdditionalBuff tempBuff1 = (AdditionalBuff)tempBuff;
										if(tempBuff1.GetBuffInfo().durationTime >0)
										{
												canAdditional = true;
												tempBuff1.ReStart();
										}
								}
						}
						if(!canAdditional)
								fightBuff = new AdditionalBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
				
				if(effectProperty == SpellForPlayer.ALL_ATTRIBUTES)
				{
						fightBuff = new AllPropertiesAdditionalBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
				
				if(effectProperty == SpellForPlayer.CAPTAIN_RESIST_CRIT)
				{
						fightBuff = new CaptainSurviveRateBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
				
				if(effectProperty == SpellForPlayer.ENEMY_SHIP_AIRCRAFT_INCURACY_INCREASE 
						|| effectProperty == SpellForPlayer.ENEMY_SHIP_ONTOLOGY_INCURACY_INCREASE 
						|| effectProperty == SpellForPlayer.ENEMY_SHIP_MOVING_INCURACY_INCREASE 
						||effectProperty == SpellForPlayer.ENEMY_IS_AIRCRAFT_INCURACY_INCREASE
						||effectProperty == SpellForPlayer.ENEMY_IS_MOVING_INCURACY_INCREASE)
				{
						fightBuff = new UnitAmplifyDamageBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
				if(effectProperty == SpellForPlayer.ENEMY_SHIP_AIRCRAFT_INCURACY_REDUCE 
						|| effectProperty == SpellForPlayer.ENEMY_SHIP_ONTOLOGY_INCURACY_REDUCE
						|| effectProperty == SpellForPlayer.ENEMY_SHIP_MOVING_INCURACY_REDUCE
						||effectProperty == SpellForPlayer.ENEMY_IS_AIRCRAFT_INCURACY_REDUCE
						||effectProperty == SpellForPlayer.ENEMY_IS_MOVING_INCURACY_REDUCE 
						)
				{
						fightBuff = new UnitResistDamageBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
				
				if(effectProperty == SpellForPlayer.VERTIGO )
				{
						bool canAdditional = false;//解决瞄准镜以及战术buff不叠加的问题
						// VERTIGO uses the same refresh-instead-of-stack rule as stat buffs.
						if(buffInfo.durationTime>0)
						{
								AbsFightBuff tempBuff = GetFightBuff().GetSameBuff(buffInfo.id);
								if(tempBuff != null && tempBuff is VertigoBuff)
								{
										VertigoBuff tempBuff1 = (VertigoBuff)tempBuff;
										if(tempBuff1.GetBuffInfo().durationTime >0)
										{
												canAdditional = true;
												tempBuff1.ReStart();
										}
								}
						}
						if(!canAdditional)
								fightBuff = new VertigoBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
				
				if(effectProperty == SpellForPlayer.RAGE )
				{
						fightBuff = new RageBuff(fightBuff,spell,buffInfo, sourceSprite);
				}
		}
		
		catch(Exception) {
				// Failures are only logged. The balance and recalculation below still run on
				// whatever chain exists.
				Debug.Log(" AddFightBuff[sourceCaptain|"+sourceSprite.id+", buffInfo|"+buffInfo.id+"]");
		}

		Balance(FightLaunchingStageDefine.Immediate);
		((AbsWarship)sprite).ReSetFightProperty();
	}

	/// <summary>
	/// Balace the specified launchingStage. 
	/// </summary>
	public void Balance(int launchingStage){
		
		fightBuff.Balance(launchingStage);
	}


	public bool canSuperposition(BuffInfo buffInfo){
		
		// Stacking is allowed while the count is below buffNum. With buffNum 2 and two copies
		// already present, this returns false.
		if(fightBuff.GetSameBuffCount(buffInfo.id) < buffInfo.buffNum){
			
			return true;
		}
		return false;
	}

    public void UpdateBalace()
    {
        int currentTime = GetFightBuff().GetCurrentTime();
        // Strictly greater: with buffTime 10 and BUFF_TIME 1, time 11 skips the rebalance and time
        // 12 runs it.
        if (currentTime - buffTime > BUFF_TIME)
        {
           
            Balance(FightLaunchingStageDefine.Immediate);
            buffTime = currentTime;
           
        }
    }


}
