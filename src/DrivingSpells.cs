/*
 * Runs the animated captain skills of a battle, one coroutine class per skill type; each class is
 * a DrivingSpell, and SpellFactory creates it by SpellType. Every UseSpell has the same frame: it
 * marks the ship as using a spell, waits for ReadySpell, and only when IsSussceReady is set does
 * it show the captain and pick targets through TargetFilterManager. It then fires main-cannon
 * shells with GetDamage's attack, or puts buffs on the targets, and at the end clears
 * IsSussceReady and IsUseSpell. The attack skills wrap their work in
 * battleController.StartUseSkill and EndUseSkill, and they run CameraControl close-ups only when
 * the shared spell view is on and the caster is on the Self side. A coroutine that is started and
 * yielded is waited for; one that is only started runs alongside, so shells fly during the
 * WaitForSeconds pauses.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Fires at most two shots, at the first two targets in team-position order: the first from the
/// first main cannon, the second from the last one, each followed by a one-second wait and a hit
/// reaction. With one main cannon, both shots come from the same cannon; with one target, only the
/// first shot is fired.
/// </summary>
public class SpellHengPai : DrivingSpell
{
    public SpellHengPai()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        // Set before the readying and cleared after the if block on both paths, so the flag covers
        // the whole use, including the ReadySpell wait.
        myShip.warShip.IsUseSpell = true;
        // Yielded, so IsSussceReady is read only after the readying coroutine has finished.
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            // Paired with the EndUseSkill call at the end of this branch, which gets the same
            // Self-side flag.
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            // The sort key is static and shared by every AbsWarship, and it stays PosInTeam after
            // this method; any later sort that needs another order must set its own key first.
            AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
            targetList.Sort();
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            // Captured once, so the shell flags, UpdateCannonBall, ReSetCamera and EndUseSkill all
            // see the same value even if the controller's flag changes during the waits below.
            bool isSpellView = DrivingSpell.battleController.isSpellView;
            // The close-up plays only when an own ship casts, with index 0 for the first shot;
            // enemy casts skip it.
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.HorizontalAttack2(myShip.warShip, targetList, mainCannon, 0));

            ShowTarget(targetList);

            if (targetList.Count > 0)
            {
                // Started without yield, so the shell flies while the one-second wait runs; the
                // last argument gives the spell-view flag only to Self casts and passes false for
                // enemy casts.
                GameManager.GetInstance().StartCoroutine(mainCannon[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                yield return new WaitForSeconds(1);
                CameraControl.Instance.ShowSpellBeHit();

                if (targetList.Count > 1)
                {
                    // A second close-up, with index 1, before the second shot.
                    if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                        yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.HorizontalAttack2(myShip.warShip, targetList, mainCannon, 1));

                    // Count - 1 picks the last main cannon; with three cannons that is index 2.
                    GameManager.GetInstance().StartCoroutine(mainCannon[mainCannon.Count - 1].SpellFireShell(targetList[1].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                    yield return new WaitForSeconds(1);
                    CameraControl.Instance.ShowSpellBeHit();
                }
            }

            // This half-second pause runs even when the filter found no target.
            yield return new WaitForSeconds(0.5f);
            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }
            // The camera reset is waited for before EndUseSkill, so the skill ends only after that
            // step is over; it runs for both sides.
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            // Cleared inside the branch after the use, so this use's ready state does not carry
            // over to the next call's check.
            IsSussceReady = false;
        }

        // Runs on both paths, after every yielded step above; shells that were only started may
        // still be in flight.
        myShip.warShip.IsUseSpell = false;

        yield break;
    }
}

/// <summary>
/// Puts this skill's buffs on the filtered targets, then plays a spanner effect and a sound on the
/// caster. It has no battle-controller bracket, no camera work and no shells.
/// </summary>
public class SpellHuanManHuiFu : DrivingSpell
{
    public SpellHuanManHuiFu()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            // AddBuffToTarget adds every buff, including those whose first effect is
            // SINGLE_LOSSING or CONTINUE_LOSSING; the targets keep the filter's order, unsorted.
            AddBuffToTarget(myShip, targetList);
            IsSussceReady = false;
            SelfDisappear effect = EffectController.instance.Play(EffectConfig.Spanner, Quaternion.identity, myShip.shipView.transform.position, myShip.shipView.gameObject, false);
            List<BuffInfo> buffList = spellInfo.GetBuffList();
            // Ties the effect's lifetime to the first buff's durationTime; with a null or empty
            // buff list, the effect keeps the lifetime Play gave it.
            if (buffList != null && buffList.Count > 0)
                effect.lifetime = buffList[0].durationTime;
            MusicManager.instance.Play(AudioConfig.JiaXue, myShip.shipView.transform);
        }      
        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}

/// <summary>
/// Fires one shell from the first main cannon at the first target and waits for it in full, then
/// pauses and plays a hit reaction. It never moves the camera and always ends the skill with the
/// spell-view flag false.
/// </summary>
public class SpellJuJiZhiHuiTa : DrivingSpell
{
    public SpellJuJiZhiHuiTa()
    { }
    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                // The i < 1 bound makes the loop fire at most once, and not at all when the ship
                // has no main cannon.
                for (int i = 0; i < mainCannon.Count && i < 1; i++)
                {
                    // Yielded, so the half-second pause below starts only after this shell
                    // coroutine ends; the spell-view flag is always false here.
                    yield return GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, false));
                }
            }

            yield return new WaitForSeconds(0.5f);
            // Runs even when no target was found and no shell was fired.
            CameraControl.Instance.ShowSpellBeHit();

            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), false);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;

        yield break;
    }
}

/// <summary>
/// Pairs main cannons with targets by index, one shell each, launched 0.4 seconds apart, with no
/// camera work.
/// </summary>
public class SpellKongXi : DrivingSpell
{
    public SpellKongXi()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            // The number of shots is the smaller of the two counts; 3 cannons and 2 targets give 2
            // shots, cannon 0 at target 0 and cannon 1 at target 1. The targets stay in the
            // filter's order because this skill does not sort.
            for (int i = 0; i < mainCannon.Count && i < targetList.Count; i++)
            {
                // Not yielded, so the shells overlap: the next one starts 0.4 seconds later,
                // however long the flight takes.
                GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1, 1, false));
                yield return new WaitForSeconds(0.4f);
                CameraControl.Instance.ShowSpellBeHit();
            }

            yield return new WaitForSeconds(0.5f);

            DrivingSpell.battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, false);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;

        yield break;
    }
}

/// <summary>
/// Works like SpellHuanManHuiFu, except that the spanner effect keeps the lifetime Play gives it.
/// </summary>
public class SpellLiJiHuiFu : DrivingSpell
{
    public SpellLiJiHuiFu()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            AddBuffToTarget(myShip, targetList);
            IsSussceReady = false;
            EffectController.instance.Play(EffectConfig.Spanner, Quaternion.identity, myShip.shipView.transform.position, myShip.shipView.gameObject, false);
            MusicManager.instance.Play(AudioConfig.JiaXue, myShip.shipView.transform);
        }
        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}

/// <summary>
/// Fires one shell at the first target, with an optional one-shot close-up before it and a
/// cannon-ball follow-up after it.
/// </summary>
public class SpellPoJiaDan : DrivingSpell
{
    public SpellPoJiaDan()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            bool isSpellView = DrivingSpell.battleController.isSpellView;
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot2(myShip.warShip, targetList));

            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                // Fires at most once and not at all without a main cannon; the shell is yielded,
                // so the hit reaction comes after its coroutine ends.
                for (int i = 0; i < mainCannon.Count && i < 1; i++)
                {
                    yield return GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                }
                CameraControl.Instance.ShowSpellBeHit();
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }

            // Here the one-second pause comes after UpdateCannonBall; in SpellHengPai the
            // half-second pause comes before it.
            yield return new WaitForSeconds(1f);

            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}

/// <summary>
/// Fires one shell at every target in team-position order, cycling through the main cannons, then
/// adds the skill's non-damage buffs.
/// </summary>
public class SpellQunTiPaoJi : DrivingSpell
{
    public SpellQunTiPaoJi()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
            targetList.Sort();
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            bool isSpellView = DrivingSpell.battleController.isSpellView;
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.AttackAllEnemy2(myShip.warShip, targetList, mainCannon, 0));

            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            FightPanel panel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;

            for (int i = 0; i < targetList.Count; i++)
            {
                // Wraps the cannon index so any number of targets cycles through the cannons;
                // e.g. 2 cannons and 5 targets give indices 0,1,0,1,0. With no cannon, the index
                // cannot be computed.
                int mainCannonIndex = i % mainCannon.Count;
                GameManager.GetInstance().StartCoroutine(mainCannon[mainCannonIndex].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1, 1, false));
                // With 0.1 seconds between launches, 5 targets take 0.5 seconds to launch every
                // shell, then 1.5 seconds pass before the camera reset.
                yield return new WaitForSeconds(0.1f);
            }

            // Runs right after the last launch, while the shells may still be flying. It skips
            // buffs whose first effect is SINGLE_LOSSING or CONTINUE_LOSSING, so only the shells
            // deal damage.
            AddBuffToTargetNoDamage(myShip, targetList);
            yield return new WaitForSeconds(1.5f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}

/// <summary>
/// Pairs cannon i with target i like SpellKongXi, but sorts the targets by team position, spaces
/// the shots one second apart and plays a close-up before each shot in spell view.
/// </summary>
public class SpellShuPai : DrivingSpell
{
    public SpellShuPai()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));

            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
            targetList.Sort();

            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();
            bool isSpellView = DrivingSpell.battleController.isSpellView;

            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.VerticalAttack2(myShip.warShip, targetList, mainCannon, 0));

            ShowTarget(targetList);

            for (int i = 0; i < mainCannon.Count && i < targetList.Count; i++)
            {
                // The i != 0 check skips the close-up for the first shot, because the one with
                // index 0 already played before the loop.
                if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self && i != 0)
                    yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.VerticalAttack2(myShip.warShip, targetList, mainCannon, i));

                GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                // The shell was only started, so this one-second wait is what spaces the shots; 2
                // pairs take 2 seconds before the half-second pause.
                yield return new WaitForSeconds(1);
                CameraControl.Instance.ShowSpellBeHit();
            }

            yield return new WaitForSeconds(0.5f);
            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}

/// <summary>
/// Fires three shells from the first main cannon at the first target, 0.8 seconds apart, with a
/// three-shot close-up in spell view.
/// </summary>
public class SpellSuShe : DrivingSpell
{
    public SpellSuShe()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));

            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            bool isSpellView = DrivingSpell.battleController.isSpellView;
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonThreeShot2(myShip.warShip, targetList));

            ShowTarget(targetList);

            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                // A fixed count of 3, not bounded by the cannon list; the volley takes 2.4 seconds
                // of waits, plus 0.5 seconds before the camera reset.
                for (int i = 0; i < 3; i++)
                {
                    GameManager.GetInstance().StartCoroutine(mainCannon[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                    yield return new WaitForSeconds(0.8f);
                    CameraControl.Instance.ShowSpellBeHit();
                }
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }

            yield return new WaitForSeconds(0.5f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;

        yield break;
    }
}

/// <summary>
/// Works like SpellSuShe with two shells, which take 1.6 seconds of waits, and the two-shot
/// close-up.
/// </summary>
public class SpellSuShe2 : DrivingSpell
{
    public SpellSuShe2()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));

            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            bool isSpellView = DrivingSpell.battleController.isSpellView;
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonTwoShot2(myShip.warShip, targetList));

            ShowTarget(targetList);

            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    GameManager.GetInstance().StartCoroutine(mainCannon[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                    yield return new WaitForSeconds(0.8f);
                    CameraControl.Instance.ShowSpellBeHit();
                }
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }

            yield return new WaitForSeconds(0.5f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;

        yield break;
    }
}

/// <summary>
/// Fires one shell like SpellPoJiaDan, then puts the skill's non-damage buffs on all the filtered
/// targets.
/// </summary>
public class SpellXuanYun : DrivingSpell
{
    public SpellXuanYun()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            bool isSpellView = DrivingSpell.battleController.isSpellView;
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot2(myShip.warShip, targetList));

            ShowTarget(targetList);

            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                for (int i = 0; i < mainCannon.Count && i < 1; i++)
                {
                    yield return GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, (myShip.warShip.team == FightCamp.Self ? isSpellView : false)));
                }
                CameraControl.Instance.ShowSpellBeHit();
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }

            // Added after the yielded shell and the cannon-ball follow-up, so the buffs land after
            // the hit; damage buffs are left out because the shell has already dealt the damage.
            AddBuffToTargetNoDamage(myShip, targetList);
            yield return new WaitForSeconds(1f);

            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);

            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}

/// <summary>
/// Fires one shell at the first target with no UpdateCannonBall step. The shell never gets the
/// spell-view flag, but ReSetCamera and EndUseSkill still receive isSpellView.
/// </summary>
public class SpellYuLei : DrivingSpell
{
    public SpellYuLei()
    { }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));

        if (IsSussceReady)
        {
            DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self);

            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

            bool isSpellView = DrivingSpell.battleController.isSpellView;
            // Uses OneCannonOneShot, not the OneCannonOneShot2 variant that SpellPoJiaDan and
            // SpellXuanYun call.
            if (DrivingSpell.battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot(myShip.warShip, targetList));

            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();

            if (targetList.Count > 0)
            {
                for (int i = 0; i < mainCannon.Count && i < 1; i++)
                {
                    yield return GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, false));
                }
                CameraControl.Instance.ShowSpellBeHit();
            }

            yield return new WaitForSeconds(0.5f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            DrivingSpell.battleController.EndUseSkill((myShip.warShip.team == FightCamp.Self), isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
        yield break;
    }
}
