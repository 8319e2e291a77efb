/*
 * Shows another player's profile: five ship slots, a medal row, total combat, and a secondary
 * window with one ship's captain and sailors. SetValue fills the main view and records this tip as
 * the static instance. CheckCapAndSailor opens the secondary window for the ship held in curShip.
 * The player's id and combat values come from RankController, not from the arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckPlayerTip : MonoBehaviour
{
    public GameObject ShipWin;
    public GameObject CandSWin;
    public List<ShipItemForCheckPlayer> ShipList;
    public List<SailorItemForCheckPlayer> SailorList;
    private List<AbsWarship> sList;
    public CaptainIcon captianIcon;
    public UILabel captainLv;
    public UILabel captainName;
    public UILabel combat;
    public UILabel shipName;
    public UISprite captainBgSprite;
    /// <summary>
    /// Set by SetValue, so GetInstance returns null until a tip has been filled.
    /// </summary>
    private static  CheckPlayerTip instance;
    private int id;
    /// <summary>
    /// The ship whose crew CheckCapAndSailor shows; it must be set before that call.
    /// </summary>
    public ShipItemForCheckPlayer curShip;

    public List<GameObject> starList;

    public List<UIIcon> medalIconList;
    public UIGrid grid;
    public GameObject medalObj;
    private RankController rankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
        }
    }

    // The prefab's panels: the tip's own and the captain-and-sailors window's.
    void Awake()
    {
        if (GetComponent<UIPanel>() == null) gameObject.AddComponent<UIPanel>();
        if (CandSWin != null && CandSWin.GetComponent<UIPanel>() == null) CandSWin.AddComponent<UIPanel>();
        ArenaPanel.Button(gameObject, "BtnAddFriend").onClick = go => addFriendBT();
        ArenaPanel.Button(CandSWin, "BtnClose").onClick = go => ClosedCandS();
        ArenaPanel.Button(gameObject, "BtnClosed").onClick = go => Closed();
    }

    public static CheckPlayerTip GetInstance()
    {
        return instance;
    }


    public void SetValue(List<AbsWarship> list, List<MedalInfo> medalInfoList)
    {
        instance = this;
        sList = list;
        int Combat = 0;
         
        // Combat is the sum of RankController.CombatList, e.g. [1200, 800, 500] gives 2500, and
        // does not depend on the ship list passed in.
        foreach (int array in rankController.CombatList)
        {
            Combat +=array;
        }
        combat.text = "[b]" + Config.ConfigString[25] + ":" + Combat.ToString();
        // Adds the tip's depth to the window's own depth so the window draws above the tip; e.g. a
        // window at 2 on a tip at 10 becomes 12.
        CandSWin.GetComponent<UIPanel>().depth += GetComponent<UIPanel>().depth;
        // Always five slots: ShipList must hold at least five items, ships past the fifth are not
        // shown, and missing ones get null.
        for (int i = 0; i < 5; i++)
        {
            if (i < list.Count)
            {               
                ShipList[i].SetValue(sList[i], i);
            }
            else
            {
                ShipList[i].SetValue(null, i);
            }
        }
        // Hides the whole medal row when there are no medals.
        if (medalInfoList.Count == 0)
        {
            medalObj.SetActive(false);
        }
        else
        {
            medalObj.SetActive(true);
        }
        for (int i = 0; i < medalIconList.Count; i++)
        {
            if (i < medalInfoList.Count)
            {
                medalIconList[i].gameObject.SetActive(true);
                medalIconList[i].SetIcon(medalInfoList[i]);
            }
            else
            {
                medalIconList[i].gameObject.SetActive(false);
            }
        }
        // Repositions after unused icons are hidden, so the visible medals close up.
        grid.Reposition();
    }

    public void CheckCapAndSailor(Officer captain, List<SailorData> sList)
    {
        CandSWin.SetActive(true);
        shipName.text = curShip.GetShip().shipName;
        if (captain != null)
        {
            // With a captain, the icon gets stars and rank, name and level are shown, the border
            // follows quality, and one star lights per promotion level; e.g. promotionStarlv 3
            // lights the first three stars.
            captianIcon.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
            captainName.gameObject.SetActive(true);
            captainLv.gameObject.SetActive(true);
            captainName.text = captain.officerInfo.name;
            captainLv.text = captain.level.ToString();
            if ((Object)captainBgSprite)
            {
                captainBgSprite.spriteName = Config.GetBorderSpriteName(captain.officerInfo.quality, true);
            }
            for (int i = 0; i < starList.Count; i++)
            {
                if (i < captain.promotionStarlv)
                {
                    starList[i].SetActive(true);
                }
                else
                {
                    starList[i].SetActive(false);
                }
            }
        }
        else
        {
            // Without a captain, the icon and labels are cleared and the border uses quality 1.
            captianIcon.SetValue(null);
            captainName.gameObject.SetActive(false);
            captainLv.gameObject.SetActive(false);
            if ((Object)captainBgSprite)
            {
                captainBgSprite.spriteName = Config.GetBorderSpriteName(1, true);
            }
            foreach (GameObject star in starList)
            {
                star.SetActive(false);
            }
        }
        // Always six sailor slots, so SailorList must hold at least six items; here the parameter
        // hides the field sList.
        for (int i = 0; i < 6; i++)
        {
            if (i < sList.Count)
            {
                SailorList[i].SetValue(sList[i]);
            }
            else
            {
                SailorList[i].SetValue(null);
            }
        }
    }
    public void addFriendBT()
    {
        // The friend request goes to the id RankController holds, not to a value stored on this
        // tip.
        int id = rankController.CheckPlayerId;

        FriendAction.GetInstance().MakeFriend(id);
    }
    public void Closed()
    {
        // When the tip closes, it also destroys the military resource object TipManager holds, if
        // one exists.
        if (TipManager.GetInstance().militaryResourceObj != null)
        {
            Destroy(TipManager.GetInstance().militaryResourceObj);
        }
        Object.Destroy(this.gameObject);
    }
    public void ClosedCandS()
    {
        // Only hides the window, so its contents remain until the next call fills it.
        CandSWin.SetActive(false);
    }
}
