/*
 * Applies a timed or permanent stat modifier from a spell's buff effects to the target ship, as
 * one link in the buff decorator chain. The constructor reads each supported effect type from the
 * spell into a FightPropertyTable and turns it into a concrete FightProperty delta. DoItAtOnce
 * adds that delta to the target and, for timed buffs, starts the ContinuedTime coroutine. When the
 * timer runs out, the coroutine destroys the visual effects and unlinks the buff, and RemoveEffect
 * subtracts the delta again. ReStart lets the controller extend a running buff instead of stacking
 * a second copy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AdditionalBuff : BuffDecorator
{
		/// <summary>
		/// Guards RemoveFromChainList so the buff is unlinked at most once.
		/// </summary>
		private bool isRemove = false;
	
		/// <summary>
		/// Stat delta applied in DoItAtOnce and subtracted in RemoveEffect. It keeps its empty
		/// initial value if the constructor throws, so applying or removing it then changes
		/// nothing.
		/// </summary>
		private FightProperty AdditionalFightProperty = new FightProperty ();

		/// <summary>
		/// Holds the last effect type found in the constructor's lookup order, which picks the
		/// visual effects in GetEffectNameList. For example, if a spell carries both SPEED and
		/// ATTACK, this ends up as ATTACK.
		/// </summary>
		private int effectProperty;

		/// <summary>
		/// Time reference for the expiry loop in ContinuedTime. ReStart moves it forward to extend
		/// the buff.
		/// </summary>
		public float startTime;
		
		public AdditionalBuff (AbsFightBuff  component, SpellForPlayer spell, BuffInfo buffInfo, MySprite sourceSprite) : base (component, spell, buffInfo,sourceSprite)
		{
			try {

					FightPropertyTable fightPropertyTable = new FightPropertyTable ();

					BuffEffectInfo buffEffectInfo = null;
					
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.RANGE);

					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.RANGE;
						fightPropertyTable.range = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.rangePercent = buffEffectInfo.effectPropertyPercent;

					}

					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.HP);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.HP;
						fightPropertyTable.hpVolume = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.hpVolumePercent = buffEffectInfo.effectPropertyPercent;
					}
				
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.SPEED);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.SPEED;
						fightPropertyTable.speed = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.speedPercent = buffEffectInfo.effectPropertyPercent;

					}
				
					
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.ATTACK);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.ATTACK;
						fightPropertyTable.atk = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.atkPercent = buffEffectInfo.effectPropertyPercent;

					}

					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.ATTACK_SPEED);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.ATTACK_SPEED;
						fightPropertyTable.atkSpeed = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.atkSpeedPercent = buffEffectInfo.effectPropertyPercent;
					}
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.HIT);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.HIT;
						fightPropertyTable.hit = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.hitPercent = buffEffectInfo.effectPropertyPercent;
					}
					
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.DODGE);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.DODGE;
						fightPropertyTable.dodge = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.dodgePercent = buffEffectInfo.effectPropertyPercent;
					}
					
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.CRIT);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.CRIT;
						fightPropertyTable.crit = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.critPercent = buffEffectInfo.effectPropertyPercent;

					}
					
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.RESIST_CRIT);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.RESIST_CRIT;
						fightPropertyTable.resistCrit = buffEffectInfo.effectPropertyValue;
						fightPropertyTable.resistCritPercent = buffEffectInfo.effectPropertyPercent;

					}
					
					buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.DAMAGE_REGIONS);
					
					if (buffEffectInfo != null) {
						
						effectProperty = SpellForPlayer.DAMAGE_REGIONS;
                        fightPropertyTable.reduction = buffEffectInfo.effectPropertyValue;
                        fightPropertyTable.reductionPercent = buffEffectInfo.effectPropertyPercent;

					}

					// IsBase selects which of the target's property sets the percentages are taken
					// from. The resulting absolute delta is then fixed for the buff's lifetime.
					if(buffInfo.IsBase)
						AdditionalFightProperty = fightPropertyTable.CalculateAdditionFightProperty (GetTargetSprite().GetInfoFightProperty());
					else
						AdditionalFightProperty = fightPropertyTable.CalculateAdditionFightProperty (GetTargetSprite().GetFightProperty());
				} catch(Exception e ) {
					// On any failure the error is only logged, and the buff is still built with an
					// empty delta.
					Debug.Log("AdditionalBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + e);
				}
		}
		
		public override void DoItAtOnce ()
		{
				AdditionalFightProperty.AddToSprite (GetTargetSprite ());

				// A durationTime of -1 means the buff has no timer and lasts until something else
				// removes it. The coroutine runs on the GameManager instance because this class
				// cannot host one itself.
				if(myBuffInfo.durationTime!=-1)
						GameManager.GetInstance().StartCoroutine(ContinuedTime());

				base.DoItAtOnce ();
		}

		public IEnumerator ContinuedTime()
		{
				WarShip currShip = null;

				List<SelfDisappear> effectName = new List<SelfDisappear>();
				// Visual effects are created only when the target has a scene ship. Otherwise the
				// list stays empty and only the timer runs.
				if(GetTargetWarShip() != null && GetTargetWarShip().warShip != null)
				{
						currShip = GetTargetWarShip().warShip;
					
						effectName = GetEffectNameList();
				}

				// startTime is read again on every loop pass, so a ReStart during the wait
				// lengthens the remaining time.
				startTime = GetCurrentTime();
				float durationTime = myBuffInfo.durationTime;
				while( GetCurrentTime() - startTime <durationTime)
				{
						// Yields once per frame until the elapsed buff time reaches durationTime.
						yield return 1;
				}

				for(int i = 0;i<effectName.Count;i++)
				{
						// Effects that the engine already destroys on its own timer are skipped.
						// Only the persistent ones are torn down here.
						if(!effectName[i].GetIsTimeDestory())
						{
								effectName[i].DestoryEffect();
						}
				}
				RemoveFromChainList();
		}

		public void ReStart()
		{
				startTime = GetCurrentTime();
		}

		private List<SelfDisappear> GetEffectNameList()
		{
				WarShip currShip = GetTargetWarShip().warShip;
				List<SelfDisappear> targetEffectName = new List<SelfDisappear> ();
				SelfDisappear sd1=null,sd2=null,sd3=null;
				// Only ATTACK_SPEED, ATTACK and DAMAGE_REGIONS produce visuals. Every other effect
				// type returns an empty list.
				switch(effectProperty)
				{
				case SpellForPlayer.ATTACK_SPEED:
						sd1 = EffectController.instance.Play(EffectConfig.ASpeed_up_01, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
						sd2 = EffectController.instance.Play(EffectConfig.ASpeed_up_02, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
						sd3 = EffectController.instance.Play(EffectConfig.ASpeed_up_03, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
						// Time-based destruction is turned off so the effects stay on the ship
						// until ContinuedTime removes them.
						sd1.SetIsTimeDestory(false);
						sd2.SetIsTimeDestory(false);
						sd3.SetIsTimeDestory(false);
						targetEffectName.Add(sd1);
						targetEffectName.Add(sd2);
						targetEffectName.Add(sd3);
					break;
				case SpellForPlayer.ATTACK:
					// The sign of the computed attack delta chooses between the up and down
					// effects. A delta of zero counts as down.
					if(AdditionalFightProperty.atk >0)
					{
							sd1 = EffectController.instance.Play(EffectConfig.Attack_up_01, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
							sd2 = EffectController.instance.Play(EffectConfig.Attack_up_02, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
							sd3 = EffectController.instance.Play(EffectConfig.Attack_up_03, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
							sd1.SetIsTimeDestory(false);
							sd2.SetIsTimeDestory(false);
							sd3.SetIsTimeDestory(false);
					}else{
							sd1 = EffectController.instance.Play(EffectConfig.Attack_down_01, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
							sd2 = EffectController.instance.Play(EffectConfig.Attack_down_02, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
							sd3 = EffectController.instance.Play(EffectConfig.Attack_down_03, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
							sd1.SetIsTimeDestory(false);
							sd2.SetIsTimeDestory(false);
							sd3.SetIsTimeDestory(false);
					}
					targetEffectName.Add(sd1);
					targetEffectName.Add(sd2);
					targetEffectName.Add(sd3);
						break;
				case SpellForPlayer.DAMAGE_REGIONS:
						sd1 = EffectController.instance.Play(EffectConfig.Shield_01, Quaternion.identity, currShip.transform.position,currShip.gameObject,false);
						// The shield effect is turned 90 degrees about Y so it faces the intended
						// way on the ship.
						sd1.transform.localEulerAngles =new Vector3(0,90,0);
						sd1.SetIsTimeDestory(false);
						targetEffectName.Add(sd1);
						break;
				}
				return targetEffectName;
		}

        protected override bool IsActive()
        {
            // A buff whose source is not a warship is never active.
            if (GetSourceSprite() is AbsWarship)
            {
                if (GetSourceSprite() is AbsWarship)
                {
                    AbsWarship w = GetSourceSprite() as AbsWarship;
                    // Inactive when it comes from a spell other than the source ship's own spell
                    // (with RIGHT_EYE exempt) and that ship's captain is dead. All other cases
                    // defer to the base check.
                    if (sourceSpell != w.spell 
                        && sourceSpell.id != SpellTypeId.RIGHT_EYE
                        && (GetSourceSprite() as AbsWarship).GetCaptain() != null
                        && (GetSourceSprite() as AbsWarship).GetCaptain().isDead)
                    {
             
                        return false;
                    }
                }

                return base.IsActive();
            }
            return false;
            
        }

		public override void RemoveFromChainList()
		{
			// Both expiry and other removal paths may call this. The flag makes every call after
			// the first do nothing.
			if(!isRemove)
			{
					isRemove = true;
					base.RemoveFromChainList();
			}
		}

		public override void RemoveEffect ()
		{
			if (isEffective){
				
				MySprite sprite = GetTargetSprite();
				
				// The flag is cleared before the subtraction so the delta cannot be removed twice.
				// Recalculating fight properties afterward refreshes the ship's totals.
				isEffective = false;
				if(sprite != null){
				
					AdditionalFightProperty.RemoveFromSprite (sprite);
				
					((AbsWarship)sprite).ReSetFightProperty();
				}
			}
		}
}
