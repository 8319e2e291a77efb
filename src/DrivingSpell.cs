/*
 * Base class for active spells. It provides the charge step (ReadySpell), the captain voice and
 * intro (ShowCaptain), aim markers, attack calculation, camera reset and look helpers, and a
 * position-based target lookup. Subclasses call ReadySpell first, proceed only when IsSussceReady
 * is true, and reset that flag once their effect has run. The base UseSpell itself only charges
 * and then adds buffs to the filtered targets.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 所有主动技能的执行类封装 炮击 副炮 专用
/// </summary>
public class DrivingSpell : SpellForPlayer
{
    /// <summary>
    /// Set by ReadySpell when the charge completes. Each UseSpell reads it and clears it after its
    /// effect.
    /// </summary>
    protected bool IsSussceReady = false;
    /// <summary>
    /// Elapsed time (90 minus remaining time) at which the current charge began, or 0 when no
    /// charge is pending.
    /// </summary>
    public float readySpellTime = 0;
    /// <summary>
    /// When set during a charge, it aborts the charge; ReadySpell clears it afterwards.
    /// </summary>
    public bool IsBeHit = false;

    /// <summary>
    /// The battle handler is looked up again on every access, and the result is null if that
    /// handler is not a BattleController.
    /// </summary>
    public static BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        // Targets are chosen before charging, so the buff goes to the ships that were selected at
        // the start.
        List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);

        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            AddBuffToTarget(myShip, targetList);
            IsSussceReady = false;
        }
    }

    /// <summary>
    /// 判断是不是准备完成了
    /// </summary>
    protected IEnumerator ReadySpell(AbsWarship ship)
    {
        // A ReadyTime of zero or less skips charging and succeeds at once.
        if (spellInfo.ReadyTime > 0)
        {
            ship.ReadSpell(this);
            readySpellTime = 90 - battleController.remainingTime.currentTime;
            bool isReady = true;
            // The loop keeps charging until it succeeds, the ship is hit or dies, or the battle
            // ends. It also holds while the battle is paused or another skill runs, even after the
            // charge is complete, so the spell never fires in those states.
            while ((isReady && !IsBeHit && !ship.isDead && BattleController.gameState != FightStatus.End) || (BattleController.gameState == FightStatus.Pause || BattleController.gameState == FightStatus.UseSkill))
            {
                float time = 90 - battleController.remainingTime.currentTime;
                // Example: with ReadyTime 3 and a charge started at remaining time 80,
                // readySpellTime is 10. The charge completes on the first frame where the
                // remaining time is below 77, because the test is strictly greater.
                if ((time - readySpellTime) > spellInfo.ReadyTime)
                {
                    isReady = false;
                    IsSussceReady = true;
                    readySpellTime = 0;
                }
                yield return 1;
            }

            // The ship's pending-spell marker and its UI are cleared on every exit path, whether
            // the charge succeeded or not.
            ship.readySpell = null;
            if (ship.warShip.fightShipItem != null)
            {
                ship.warShip.fightShipItem.ClearReadSpell();
            }

            // An interrupted charge, or a battle that ended, overrides a success set inside the
            // loop, and the hit flag is consumed here.
            if (IsBeHit || ship.isDead || BattleController.gameState == FightStatus.End)
            {
                IsBeHit = false;
                IsSussceReady = false;
            }
        }
        else
        {
            IsSussceReady = true;
        }
    }

    public IEnumerator ShowCaptain(AbsWarship myShip)
    {
        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            string audioName = AudioConfig.captainSpeak;
            // Voice choice: Korea plays a random clip; the listed channels and Russia play the
            // clip for the ship's nationality (1→1, 2→2, 3→3, 4→0, 5→4, other nationalities play
            // nothing); every other channel except WP_Gfinder plays the single voice.
            if(spellInfo.voice != null)
            {
                if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
                {
                    int range = UnityEngine.Random.Range(0, spellInfo.GetVoiceList().Count);
                    MusicManager.instance.Play(spellInfo.GetVoiceList()[range]);
                }
                else if (AccountControl.Channel == ChannelType.Android_Sj || AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.Channel == ChannelType.Android_CyteNia)
                {
                    switch (myShip.GetWarshipInfo().nationality)
                    {
                        case 1:
                            MusicManager.instance.Play(spellInfo.GetVoiceList()[1]);
                            break;
                        case 2:
                            MusicManager.instance.Play(spellInfo.GetVoiceList()[2]);
                            break;
                        case 3:
                            MusicManager.instance.Play(spellInfo.GetVoiceList()[3]);
                            break;
                        case 4:
                            MusicManager.instance.Play(spellInfo.GetVoiceList()[0]);
                            break;
                        case 5:
                            MusicManager.instance.Play(spellInfo.GetVoiceList()[4]);
                            break;
                        default:
                            break;
                    }
                }
                else if (AccountControl.Channel != ChannelType.WP_Gfinder)
                {
                    MusicManager.instance.Play(spellInfo.voice);
                }
            }
            else
            {
                Debug.Log("---------------" + spellInfo.voice);
            }
            // Waits for the fight panel's captain display before the caller continues; without a
            // fight panel the coroutine ends at once.
            yield return GameManager.GetInstance().StartCoroutine(fightPanel.UseSpell(myShip.GetCaptain(), this));
        }
    }

    public void ShowTarget(List<AbsWarship> targetList)
    {
        foreach (AbsWarship target in targetList)
        {
            if (target != null && target.shipView != null && target.shipView.fightBeAimItem != null)
                target.shipView.fightBeAimItem.BeAim();
        }
    }

    protected FightProperty GetDamage(AbsWarship ship)
    {
        FightProperty fp = new FightProperty();
        FightPropertyTable fpTable = new FightPropertyTable();
        // The attack comes from buff effect type 1. Its flat value and percent go into a table
        // that is applied to the ship's current fight property, and the caller uses the resulting
        // atk.
        BuffEffectInfo buffeffectInfo = GetBuffEffectInfoByType(1);
        fpTable.atk = buffeffectInfo.effectPropertyValue;
        fpTable.atkPercent = buffeffectInfo.effectPropertyPercent;
        fp = fpTable.CalculateAdditionFightProperty(ship.GetFightProperty());
        return fp;
    }

    public IEnumerator ReSetCamera(AbsWarship myShip, List<AbsWarship> targetList, bool isAttackAll = false, bool isSpellView = false)
    {
        // Re-points the blood, HP-number, ship-item and aim-marker UI of each target at the main
        // camera so they follow it again after the spell view.
        CameraControl.Instance.isRotAndMove = false;
        foreach (AbsWarship aw in targetList)
        {
            if (aw.warShip.bloodText != null)
            {
                aw.warShip.bloodText.GetComponent<UIFollowTarget>().gameCamera = CameraControl.Instance.cam;
            }
            if (aw.warShip.bloodNumText != null)
            {
                aw.warShip.bloodNumText.GetComponent<UIFollowTarget>().gameCamera = CameraControl.Instance.cam;
                aw.warShip.bloodNumText.GetComponent<UIFollowTarget>().CorrectY = 40;
            }
            if (aw.warShip.fightShipItem != null)
            {
                aw.warShip.fightShipItem.GetComponent<UIFollowTarget>().gameCamera = CameraControl.Instance.cam;
            }
            if (aw.warShip.fightBeAimItem)
            {
                aw.warShip.fightBeAimItem.GetComponent<UIFollowTarget>().gameCamera = CameraControl.Instance.cam;
            }
        }
        // The camera only moves back when the spell view was used for a friendly ship, which
        // matches when the subclasses enter that view.
        if (isSpellView && myShip.warShip.team == FightCamp.Self)
        {
            yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.MoveFitCameraPos(1));
            CameraControl.Instance.ClearSpellCamera();
        }
    }

    public IEnumerator LookTarget(AbsWarship target)
    {
        float posX = 0;
        AbsWarship selfWarShip = battleController.selfFightCorps.GetShipList()[0];
        if(selfWarShip != null && selfWarShip.warShip != null)
        {
            // The camera sits 20 units to the side of the target that faces away from the first
            // ship of the friendly fleet.
            if(selfWarShip.warShip.transform.position.x < target.shipView.transform.position.x)
            {
                posX = 20;
            }
            else
            {
                posX = -20;
            }
        }
        // Small ships (extents.y < 10) get a fixed height of 80 and a look point at 40. For larger
        // ships both scale with height: extents.y = 12 gives a camera height of 96 above the ship
        // and a look point at y 48.
        Vector3 targetPos = target.shipView.transform.position + new Vector3(posX, target.shipView.externts.y < 10 ? 80 : target.shipView.externts.y * 8, target.shipView.externts.z / 1.5f);
        Vector3 rot = new Vector3(target.shipView.transform.position.x, target.shipView.externts.y < 10 ? 40 : target.shipView.externts.y * 4, target.shipView.transform.position.z) - targetPos;
        yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.MoveAndLookPos(targetPos, rot, 0.1f, 4f, true));

        yield return new WaitForSeconds(1.5f);
    }

    public IEnumerator UpdateCannonBall(AbsWarship myShip, List<AbsWarship> targetList)
    {
        // Finishes at once without doing anything, so callers that await it continue in the same
        // frame.
        yield break;
    }

    public AbsWarship GetTargetByIndex(int index, List<AbsWarship> shipList)
    {
        AbsWarship targetShip = null;
        if (index >= 0 && index < 5)
        {
            for (int i = 0; i < shipList.Count; i++)
            {
                // Only living ships count. If several share the slot, the last match in the list
                // wins.
                if (shipList[i] != null && shipList[i].shipView != null && shipList[i].shipView.isAlive && shipList[i].posInTeam == index)
                {
                    targetShip = shipList[i];
                }
            }
        }
        // Fallback: slots are searched downward, wrapping from 0 to 4, for at most five tries.
        // Index 2 checks 1, 0, 4, 3, 2; an out-of-range index such as -1 checks 4, 3, 2, 1, 0. The
        // result is null if none is alive.
        if (targetShip == null)
        {
            index--;
            if (index < 0)
            {
                index = 4;
            }
            int tries = 0;
            while (index >= 0 && targetShip == null && tries < 5)
            {
                for (int i = 0; i < shipList.Count; i++)
                {
                    if (shipList[i] != null && shipList[i].shipView != null && shipList[i].shipView.isAlive && shipList[i].posInTeam == index)
                    {
                        targetShip = shipList[i];
                    }
                }
                index--;
                if (index < 0)
                {
                    index = 4;
                }
                tries++;
            }
        }
        return targetShip;
    }
}
