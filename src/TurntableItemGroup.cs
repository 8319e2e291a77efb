/*
 * Drives the fruit-machine page from the activity controller's state. Init wires the buttons and
 * registers the instance. Refresh fills each slot from the reward dictionary by index, shows the
 * free spins and super prize, and hides both spin buttons while a spin plays or the event is
 * closed. The buttons only send requests; StartTurn, given the server's slot, animates the
 * highlight, then clears IsPlayTurn, adds the reward and refreshes. Update redraws the countdown
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fruit-machine page: the wheel's slots (one TurnItem a position), free spins, the super
/// prize and the time left. A spin runs the highlight round the wheel and stops on the server's
/// position.
/// </summary>
public class TurntableItemGroup : AbsActivityItemGroup
{
    private static TurntableItemGroup instance;

    public List<TurnItem> turnItemList = new List<TurnItem>();
    public UILabel labFreeCount;
    public UILabel labSuperReward;
    public UILabel labTime;
    public GameObject turnBtn;
    public GameObject tenBtn;
    public GameObject tenResultObj;
    public List<TurnTenItem> tenItemList = new List<TurnTenItem>();

    public static TurntableItemGroup GetInstance()
    {
        return instance;
    }

    public override void Init()
    {
        // The instance is set in Init rather than Awake, so GetInstance returns null until Init
        // has run.
        instance = this;
        tenResultObj.SetActive(false);
        UIEventListener.Get(turnBtn).onClick = go => OnTurn();
        UIEventListener.Get(tenBtn).onClick = go => OnTurnTen();
        ArenaPanel.Button(tenResultObj, "BtnCloseTen").onClick = go => OnCloseTenResult();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.FRUIT_MACHINE;
    }

    public override void Refresh()
    {
        Dictionary<byte, RewardData> rewards = activityController.TurnReward_Dic;
        for (int i = 0; i < turnItemList.Count; i++)
        {
            RewardData data;
            // A slot index with no reward leaves data null, and the slot still receives that null
            // together with its index.
            rewards.TryGetValue((byte)i, out data);
            turnItemList[i].SetItemValue(data, i);
        }
        labFreeCount.text = activityController.Turn_FreeCount.ToString();
        labSuperReward.text = activityController.Turn_SuperReward.ToString();
        bool open = !activityController.isTurnTableClosed;
        turnBtn.SetActive(open && !activityController.IsPlayTurn);
        tenBtn.SetActive(open && !activityController.IsPlayTurn);
        // The ten-spin results are redrawn only while their window is open and rewards exist.
        // OnTurnTen opens the window before sending its request, so a later Refresh can fill it.
        if (activityController.Ten_Reward.Count > 0 && tenResultObj.activeSelf)
        {
            ShowTenResult();
        }
    }

    void Update()
    {
        if (labTime != null && activityController != null && activityController.Turn_Time != null)
        {
            labTime.text = TimeManager.TimeToDayString((int)activityController.Turn_Time.currentTimeByDouble, false);
        }
    }

    public void OnTurn()
    {
        // Both spin handlers check the same flags that Refresh uses to hide the buttons, so a
        // click while a spin plays or the event is closed sends nothing.
        if (!activityController.IsPlayTurn && !activityController.isTurnTableClosed)
        {
            ActivityAction.GetInstance().ApplyStartTurn();
        }
    }

    public void OnTurnTen()
    {
        if (!activityController.IsPlayTurn && !activityController.isTurnTableClosed)
        {
            tenResultObj.SetActive(true);
            ActivityAction.GetInstance().ApplyTurnTen(activityController.Turn_Id);
        }
    }

    public void OnCloseTenResult()
    {
        tenResultObj.SetActive(false);
    }

    private void ShowTenResult()
    {
        List<RewardData> rewards = activityController.Ten_Reward;
        for (int i = 0; i < tenItemList.Count; i++)
        {
            bool show = i < rewards.Count;
            tenItemList[i].gameObject.SetActive(show);
            if (show)
            {
                tenItemList[i].SetItemValue(rewards[i]);
            }
        }
    }

    /// <summary>
    /// A slot was clicked: show what it gives.
    /// </summary>
    public void Check(GameObject item)
    {
        TurnItem turnItem = item.GetComponent<TurnItem>();
        if (turnItem != null && turnItem.data != null && !activityController.IsPlayTurn)
        {
            TipManager.GetInstance().ShowAllGoodsDetailTip(turnItem.data.GetRewardInfo());
        }
    }

    public void StartTurn(byte pos)
    {
        StartCoroutine(Turn(pos));
    }

    // Two full rounds, then on to the target, slowing at the end.
    private IEnumerator Turn(byte pos)
    {
        int count = turnItemList.Count;
        if (count > 0)
        {
            // For example, with 12 slots and pos 5, steps is 29. The loop highlights 30 positions
            // and ends on 29 % 12 = 5, the server's slot.
            int steps = count * 2 + pos;
            for (int i = 0; i <= steps; i++)
            {
                SetMask(i % count);
                MusicManager.instance.Play(AudioConfig.TurnNext);
                // The last eight moves slow down: the delay is 0.05 s plus 0.03 s for each step
                // nearer the end, reaching 0.29 s on the final step, where steps - i is 0.
                yield return new WaitForSeconds(steps - i < 8 ? 0.05f + 0.03f * (8 - (steps - i)) : 0.05f);
            }
        }
        // This line is also reached when the wheel has no slots, so the spin flag is cleared and
        // the reward added either way.
        activityController.IsPlayTurn = false;
        activityController.AddTurnReward(activityController.Turn_Reward);
        if (activityController.Reward_Sailor != null)
        {
            TipManager.GetInstance().ShowAddSailorTip(activityController.Reward_Sailor);
            // The sailor is cleared after its tip is shown, so the same tip does not appear after
            // a later spin.
            activityController.Reward_Sailor = null;
        }
        Refresh();
    }

    private void SetMask(int index)
    {
        for (int i = 0; i < turnItemList.Count; i++)
        {
            turnItemList[i].Mask.SetActive(i == index);
        }
    }
}
