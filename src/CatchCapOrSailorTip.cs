/*
 * Announces a caught captain or sailor from a RewardData, with a button that opens its detail
 * scene and an optional share button. Every branch treats a reward that is not an OfficerInfo as a
 * SailorInfo, so data must hold one or the other. SetItem has to run before PlayAni, Show or
 * Share, because they read data.
 */
using UnityEngine;

public class CatchCapOrSailorTip : MonoBehaviour
{
    public RewardData data;

    public GameObject CaptainObj;
    public GameObject SailorObj;

    public UIIcon Icon_Captain;
    public UIIcon CountryIcon;
    public UIIcon Icon_Sailor;

    public UILabel Label_CapName;
    public UILabel Label_SaiName;

    public UISprite Qsprite_Cap;
    public UISprite Qsprite_Sailor;

    public GameObject btn_share;
    public void SetItem(RewardData tData)
    {
        data = tData;
        // The Animation component is optional; without it, no animation is played.
        if (GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
        }
        if (data.GetRewardInfo() is OfficerInfo)
        {
            OfficerInfo cap = (OfficerInfo)data.GetRewardInfo();
            Icon_Captain.SetBigIcon(cap);
            Label_CapName.text = cap.name;
            Qsprite_Cap.spriteName = cap.GetQualitySpriteName();
            // The country flag path is the big-icon folder plus the sprite name that OfficerPool
            // gives for this captain.
            CountryIcon.SetIcon(Config.CountryIconBigPath + OfficerPool.GetCountrySpriteName(cap));
        }
        else
        {
            // Any other reward type makes this cast throw InvalidCastException.
            SailorInfo sai = (SailorInfo)data.GetRewardInfo();
            Icon_Sailor.SetBigIcon(sai);
            Label_SaiName.text = sai.name;
            Qsprite_Sailor.spriteName = sai.GetQualitySpriteName();

        }
        // The share button is shown only when ShareManager reports that sharing is possible.
        if (ShareManager.GetInstance().CanShare())
        {
            btn_share.SetActive(true);
        }
        else
        {
            btn_share.SetActive(false);
        }
    }

    /// <summary>
    /// 弹出动画
    /// </summary>
    public void PlayAni()
    {
        // Plays the clip named for the reward kind; both clips must exist on the Animation
        // component.
        if (GetComponent<Animation>())
        {
            if (data.GetRewardInfo() is OfficerInfo)
            {
                GetComponent<Animation>().Play("CatchCap");
            }
            else
            {
                GetComponent<Animation>().Play("CatchSailor");
            }
        }
    }
    /// <summary>
    /// 前往详情
    /// </summary>
    public void Show()
    {
        ShipHouseController shc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        SchoolHandler schoolhandler = (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        SailorController sailorController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        OfficerHandler oHander = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        if (data.GetRewardInfo() is OfficerInfo)
        {
            // The detail scene gets the player's own Officer with the reward's id, not the reward
            // object, so the player must already hold that captain.
            Officer cap = oHander.GetOfficer(data.GetOfficer().id);
            schoolhandler.curCaptain = cap;
            // Started on GameManager, so the coroutine keeps running after Close destroys this
            // tip.
            GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.CaptainDetail));
        }
        else
        {
            sailorController.currentSelectSailor = data.GetSailor();
            GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.SailorDetail));
        }
        Close();
    }
    public void Share()
    {
        if (data.GetRewardInfo() is OfficerInfo)
        {
            OfficerInfo cap = (OfficerInfo)data.GetRewardInfo();
            // Captains and sailors use the same catch-share call as ships, passing only the name.
            ShareManager.GetInstance().Share_CatchShip(AccountControl.Channel, cap.name);
        }
        else
        {
            SailorInfo sai = (SailorInfo)data.GetRewardInfo();
            ShareManager.GetInstance().Share_CatchShip(AccountControl.Channel, sai.name);
        }

    }
    public void Close()
    {
        Object.Destroy(this.gameObject);
    }
}
