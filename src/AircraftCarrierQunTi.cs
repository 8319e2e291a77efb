/*
 * Charges through ReadySpell and, on success, spreads at least five full-attack shells from the
 * first main cannon over the filtered targets, 0.2 s apart. The target list is padded cyclically
 * before the volley. The shots are wrapped in the skill start and end calls, the captain intro and
 * a camera reset. IsUseSpell is true on the warship until the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AircraftCarrierQunTi : DrivingSpell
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
                int count = targetList.Count;
                // Repeats entries in order until there are five. For example, [a, b] becomes [a,
                // b, a, b, a], because the inner loop reads entries appended during the same pass.
                // Lists of five or more are left unchanged, and the loop ends because the list is
                // known to be non-empty.
                while (count < 5)
                {
                    for (int i = 0; count < 5 && i < targetList.Count; i++)
                    {
                        targetList.Add(targetList[i]);
                        count++;
                    }
                }

                if (cannons.Count > 0)
                {
                    for (int i = 0 ; i < targetList.Count; i++)
                    {
                        // Shells are started without being awaited, so a list of n entries takes
                        // about n × 0.2 s to launch.
                        GameManager.GetInstance().StartCoroutine(cannons[0].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1, 1, false));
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
