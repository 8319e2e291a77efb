/*
 * Runs a single-shot spell with the same flow as the first-target strike: charge through
 * ReadySpell, skill start and captain intro, spell-view camera for friendly ships, and one awaited
 * full-attack shell from the first main cannon at the first target. Damage-free buffs on all
 * targets, a 1 s pause, a camera reset and the skill end follow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class SpellDestoryToMost : DrivingSpell
{
    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));

            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            bool isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot2(myShip.warShip,targetList));
            }
            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> cannons = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                // Runs at most once; awaiting the shell keeps ShowSpellBeHit and the buffs after
                // its impact. Only friendly ships pass the spell-view flag to the cannon.
                for (int i = 0; i < cannons.Count && i < 1; i++) yield return GameManager.GetInstance().StartCoroutine(cannons[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                
                CameraControl.Instance.ShowSpellBeHit();
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }
            // Applies to the whole filtered list, including when no shot was fired.
            AddBuffToTargetNoDamage(myShip, targetList);
            yield return new WaitForSeconds(1f);

            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);

            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
