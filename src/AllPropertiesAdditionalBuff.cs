/*
 * Adds one ALL_ATTRIBUTES value and percent equally to range, hp volume, speed and attack of the
 * target. The constructor converts these into a fixed FightProperty delta. DoItAtOnce adds that
 * delta to the target, and RemoveEffect subtracts it once and recalculates. There is no timer
 * here, so removal depends on the rest of the buff chain.
 */
using UnityEngine;
using System;

public class AllPropertiesAdditionalBuff : BuffDecorator {

	private FightProperty AdditionalFightProperty = new FightProperty ();
	
	public AllPropertiesAdditionalBuff (AbsFightBuff component, SpellForPlayer spell , BuffInfo buffInfo, MySprite sourceSprite) : base (component, spell, buffInfo,sourceSprite)
	{

		try {

				FightPropertyTable fightPropertyTable = new FightPropertyTable ();

				BuffEffectInfo buffEffectInfo = null;
				
				buffEffectInfo = spell.GetBuffEffectInfoByType (SpellForPlayer.ALL_ATTRIBUTES);

				// All four blocks test the same single effect lookup, so each of the four stats
				// gets an identical value and percent.
				if (buffEffectInfo != null) {

					fightPropertyTable.range = buffEffectInfo.effectPropertyValue;
					fightPropertyTable.rangePercent = buffEffectInfo.effectPropertyPercent;
					
				}
				
				if (buffEffectInfo != null) {
					
					fightPropertyTable.hpVolume = buffEffectInfo.effectPropertyValue;
					fightPropertyTable.hpVolumePercent = buffEffectInfo.effectPropertyPercent;
				}
				
				if (buffEffectInfo != null) {
					
					fightPropertyTable.speed = buffEffectInfo.effectPropertyValue;
					fightPropertyTable.speedPercent = buffEffectInfo.effectPropertyPercent;
					
				}
				
				if (buffEffectInfo != null) {
					
					fightPropertyTable.atk = buffEffectInfo.effectPropertyValue;
					fightPropertyTable.atkPercent = buffEffectInfo.effectPropertyPercent;
					
				}

				// IsBase decides whether percentages apply to the target's info properties or to
				// its fight properties.
				if(buffInfo.IsBase)
					AdditionalFightProperty = fightPropertyTable.CalculateAdditionFightProperty (GetTargetSprite().GetInfoFightProperty());
				else
					AdditionalFightProperty = fightPropertyTable.CalculateAdditionFightProperty (GetTargetSprite().GetFightProperty());

		} catch(Exception e ) {
				// Failures are only logged, and the delta stays empty.
				Debug.Log("AdditionalBuff, BuffId = " + buffInfo.id + ", sourceSpriteId = " + sourceSprite.id + ", ex = " + e);
		}
	

	}

    protected override bool IsActive()
    {
        // Same gate as AdditionalBuff: the source must be a warship, and buffs from a foreign
        // spell (other than RIGHT_EYE) lapse once that ship's captain is dead.
        if (GetSourceSprite() is AbsWarship)
        {
            
            if (GetSourceSprite() is AbsWarship)
            {
                AbsWarship w = GetSourceSprite() as AbsWarship;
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

	public override void DoItAtOnce ()
	{
			AdditionalFightProperty.AddToSprite (GetTargetSprite ());
		
			base.DoItAtOnce ();
	}
	
	public override void RemoveEffect ()
	{
		// isEffective keeps a second call from subtracting the delta again.
		if (isEffective){
			
			MySprite sprite = GetTargetSprite();
			
			AdditionalFightProperty.RemoveFromSprite (sprite);
			
			isEffective = false;
			
			((AbsWarship)sprite).ReSetFightProperty();
		
		}
	}

}
