/*
 * Charges through ReadySpell and, on success, fires five full-attack shells 0.2 s apart from the
 * first main cannon at the first filtered target. The volley is framed by the battle controller's
 * skill start and end, the captain intro and a camera reset. IsUseSpell marks the warship busy for
 * the whole coroutine, even when the charge fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AircraftCarrierLianShe : DrivingSpell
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
                if (cannons.Count > 0)
                {
                    // The shot count is fixed at five whatever the number of filtered targets, and
                    // every shot goes to targetList[0].
                    for (int i = 0; i < 5; i++)
                    {
                        // Shells are started without waiting, so their flights overlap.
                        GameManager.GetInstance().StartCoroutine(cannons[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, false));
                        yield return new WaitForSeconds(0.2f);
                    }
                }

                CameraControl.Instance.ShowSpellBeHit();
            }
            // This runs even with no target or no cannon.
            yield return new WaitForSeconds(2f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);

            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
