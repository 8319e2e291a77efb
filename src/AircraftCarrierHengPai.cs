/*
 * Runs an active spell: it charges through ReadySpell and, if the charge succeeds, opens the skill
 * phase, shows the captain, marks the targets and fires half-attack shells from the first main
 * cannon at each entry of a padded target list. It then waits, resets the camera and closes the
 * skill phase. IsUseSpell stays true on the warship for the whole coroutine, including a failed
 * charge.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AircraftCarrierHengPai : DrivingSpell
{
    // 执行主动技能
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
            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> cannons = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                // Pads short lists so the volley is longer than the target count. One target a
                // becomes [a, a] and then [a, a, a, a]. Two targets a, b become [a, b, a, b].
                // Three or more stay as they are.
                if (targetList.Count < 2)
                {
                    targetList.Add(targetList[0]);
                }
                if (targetList.Count == 2)
                {
                    targetList.Add(targetList[0]);
                    targetList.Add(targetList[1]);
                }
                
                if (cannons.Count > 0)
                {
                    for (int i = 0 ; i < targetList.Count; i++)
                    {
                        // The shell coroutine is started without being awaited, so shots overlap
                        // and only the 0.2 s pause spaces them. Each shell carries half of the
                        // computed attack.
                        GameManager.GetInstance().StartCoroutine(cannons[0].SpellFireShell(targetList[i].warShip, damageFightProperty.atk / 2f, 1, 1, false));
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                
                CameraControl.Instance.ShowSpellBeHit();
            }

            // This pause and the camera reset also run when there was no target or no main cannon.
            yield return new WaitForSeconds(2f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);

            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
