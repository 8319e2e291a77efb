/*
 * Runs a single-shot spell. It charges, opens the skill phase and shows the captain. For a
 * friendly ship in spell view, it first plays the camera sequence on the targets. One full-attack
 * shell from the first main cannon goes to the first target and is awaited. Buffs are then applied
 * without damage, and after a 1 s pause the camera is reset and the skill phase closed. IsUseSpell
 * covers the whole coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class SpellDestoryToLeast : DrivingSpell
{
    /// <summary>
    /// 释放对敌方效果
    /// </summary>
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
                // The i < 1 bound limits this to one shot at most. The shell coroutine is awaited,
                // so the hit display and buffs come after it lands. The spell-view flag is passed
                // only for friendly ships.
                for (int i = 0; i < cannons.Count && i < 1; i++) yield return GameManager.GetInstance().StartCoroutine(cannons[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                
                CameraControl.Instance.ShowSpellBeHit();
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }
            // Buffs are applied to every filtered target, even when the list was empty or no
            // cannon fired.
            AddBuffToTargetNoDamage(myShip, targetList);
            yield return new WaitForSeconds(1f);

            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);

            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
