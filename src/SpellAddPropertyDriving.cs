/*
 * Runs a buff spell. It charges through ReadySpell and, on success, shows the captain, applies the
 * spell's buffs to the filtered targets and plays a sound at the caster for each of buff effect
 * types 5 and 32 that the spell has. It makes no skill start or end calls and does no camera work.
 */
using System.Collections;
using System.Collections.Generic;

class SpellAddPropertyDriving : DrivingSpell
{
    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));

            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            AddBuffToTarget(myShip, targetList);

            // The two sound cues are independent; a spell with both effect types plays both.
            BuffEffectInfo buffeffectInfo = GetBuffEffectInfoByType(5);
            if (buffeffectInfo != null)
            {
                MusicManager.instance.Play(AudioConfig.JiaGong, myShip.shipView.transform);
            }
            buffeffectInfo = GetBuffEffectInfoByType(32);
            if (buffeffectInfo != null)
            {
                MusicManager.instance.Play(AudioConfig.JianShang, myShip.shipView.transform);
            }
            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
