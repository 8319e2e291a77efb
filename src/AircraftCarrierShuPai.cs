/*
 * Follows the same steps as the half-attack volley spell. It charges through ReadySpell, opens the
 * skill phase, shows the captain, then pads the target list and fires one half-attack shell per
 * entry from the first main cannon, 0.2 s apart. It then waits 2 s, resets the camera and ends the
 * skill phase. IsUseSpell covers the whole coroutine.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AircraftCarrierShuPai : DrivingSpell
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

            bool isSpellView = battleController.isSpellView;
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> cannons = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                // Padding: [a] becomes [a, a] and then [a, a, a, a]; [a, b] becomes [a, b, a, b];
                // three or more targets are not padded.
                if(targetList.Count < 2)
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
                        // Each shell carries atk / 2 and is started without waiting, so shots
                        // overlap.
                        GameManager.GetInstance().StartCoroutine(cannons[0].SpellFireShell(targetList[i].warShip, damageFightProperty.atk / 2f, 1, 1, false));
                        yield return new WaitForSeconds(0.2f);
                    }
                }

                CameraControl.Instance.ShowSpellBeHit();
            }

            yield return new WaitForSeconds(2f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);

            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
