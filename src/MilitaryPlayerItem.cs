/*
 * Draws one opponent row in the military rank list and handles its fight and spy buttons.
 * SetItemValue stores the row's data and calls Refresh. Refresh compares the row's rank with the
 * local player's to choose between the fight button, the out-of-range tip and the protected
 * marker, then fills the labels, icon and border. Fight sends the player id to the military rank
 * controller; spy stores the row as the selected player before opening the panel's spy tip.
 */
using UnityEngine;

public class MilitaryPlayerItem : MonoBehaviour, IItemValue
{
    public UILabel labName;
    public UILabel labLv;
    public UILabel labFightPower;
    public UILabel labCurExploit;
    public UILabel labGetExploit;
    public UILabel labPercent;
    public UILabel labUnion;
    public UITexture playerIcon;

    public GameObject buttonObj;
    public GameObject tipsObj;
    public GameObject protectedObj;
    public GameObject buttonSpyOn;
    public UISprite border;

    /// <summary>
    /// Set by SetIndex. In Refresh, a value of 1 selects the big icon path and any other value the
    /// normal one.
    /// </summary>
    private int index;

    private MilitaryPlayerData militaryPlayerData;

    void Awake()
    {
        // Wired once in Awake; each click acts on whatever data the row holds at that moment.
        UIEventListener.Get(buttonObj).onClick = go => OnFight();
        UIEventListener.Get(buttonSpyOn).onClick = go => OnSpyOn();
    }

    public void Start()
    {
        buttonObj.SetActive(false);
        tipsObj.SetActive(false);
        protectedObj.SetActive(false);
        // A row given its value before its first frame shows it again.
        Refresh();
    }

    public void SetItemValue(object item)
    {
        this.militaryPlayerData = (MilitaryPlayerData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return this.militaryPlayerData;
    }

    public void Refresh()
    {
        if (militaryPlayerData != null)
        {
            // Only rows at the player's own rank or one above may be fought. At rank 3, rows at 3
            // or 4 get a button or the protected marker, and all others get the tip.
            if (militaryPlayerData.militaryRank != militaryRankController.militaryRankData.militaryRankType &&
                militaryPlayerData.militaryRank != (militaryRankController.militaryRankData.militaryRankType + 1))
            {
                tipsObj.SetActive(true);
                buttonObj.SetActive(false);
                protectedObj.SetActive(false);
            }
            else
            {
                if (militaryPlayerData.IsProtected)
                {
                    protectedObj.SetActive(true);
                    tipsObj.SetActive(false);
                    buttonObj.SetActive(false);
                }
                else
                {
                    buttonObj.SetActive(true);
                    protectedObj.SetActive(false);
                    tipsObj.SetActive(false);
                }
            }
            // The player's own row never gets a fight button, whatever its rank.
            if (this.militaryPlayerData.playerId == GameManager.GetInstance().GetPlayer().id)
            {
                this.buttonObj.SetActive(false);
            }
            this.labName.text = this.militaryPlayerData.playerName;
            if (labLv != null)
                this.labLv.text = "Lv" + this.militaryPlayerData.playerLv.ToString();
            this.labFightPower.text = this.militaryPlayerData.fightPower.ToString();
            if (labCurExploit != null)
                this.labCurExploit.text = this.militaryPlayerData.currentExploit.ToString();
            // Config text 840 has {a} replaced by the exploit share with a percent sign, and {b}
            // by the exploit amount; the America area puts a space before the amount.
            string percent = Config.ConfigString[840].Replace("{a}", this.militaryPlayerData.canGetExploitPro + "%");
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
            {
                string se = percent.Replace("{b}", " " + this.militaryPlayerData.canGetExploit.ToString());
                this.labPercent.text = se;
            }
            else
            {
                string se = percent.Replace("{b}", this.militaryPlayerData.canGetExploit.ToString());
                this.labPercent.text = se;
            }
            this.labUnion.text = this.militaryPlayerData.unionName;

            if (index == 1)
            {
                playerIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerBigIconPath + "icon" + militaryPlayerData.playerIcon) as Texture;
            }
            else
            {
                playerIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + militaryPlayerData.playerIcon) as Texture;
            }

            playerIcon.MakePixelPerfect();

            if (this.militaryPlayerData.IsPlayer)
            {
                buttonSpyOn.SetActive(true);
            }
            else
            {
                buttonSpyOn.SetActive(false);
            }
            if (border)
            {
                int level = this.militaryPlayerData.militaryRank;
                // Ranks above 5 are capped, so they all use the level-5 border.
                if (level > 5) level = 5;
                border.spriteName = Config.GetBorderSpriteName(level, true);
            }
        }
        else
        {
            // An empty row shows placeholder values and hides the spy button.
            this.labName.text = string.Empty;
            if (labLv != null)
                this.labLv.text = "Lv0";
            this.labFightPower.text = "0";
            if (labCurExploit != null)
                this.labCurExploit.text = "0";
            this.labGetExploit.text = "0";
            this.labUnion.text = "--";
            playerIcon.mainTexture = null;
            buttonSpyOn.SetActive(false);
            if (border)
            {
                border.spriteName = Config.GetBorderSpriteName(1, true);
            }
        }
    }

    /// <summary>
    /// Returns a plunder share as text from two fight powers, starting at 4000, which the final
    /// integer division by 100 turns into 40%. If one side is at least 1.2 times the other, the
    /// share drops to 20% for a stronger attacker or rises to 80% for a stronger defender. For
    /// example, 1200 against 1000 gives "20%", and 1000 against 1100 gives "40%".
    /// </summary>
    public string GetPlunderPercent(int attackerFightPower, int defenseFightPower)
    {
        float scale = (float)attackerFightPower;
        int percent = 4000;
        //千分比修正
        if (attackerFightPower > defenseFightPower)
        {
            float result = scale / (float)defenseFightPower;
            if (result >= 1.2)
            {
                //20%的掠夺比例
                percent = 2000;
            }
        }
        else
        {
            float result = (float)defenseFightPower / scale;
            if (result >= 1.2)
            {
                //80%的掠夺比例
                percent = 8000;
            }
        }
        return percent / 100 + "%";
    }

    public void OnFight()
    {
        militaryRankController.ApplyFight(this.militaryPlayerData.playerId);

        MusicManager.instance.Play(AudioConfig.UI_BattleBegin);
    }

    public void OnSpyOn()
    {
        MilitaryRankPanel Panel = PanelManager.GetInstance().GetPanel(Config.MilitaryRankPanel) as MilitaryRankPanel;
        if (Panel != null)
        {
            // Stored first, so the selection is already in place when ShowSpyOnTip runs.
            militaryRankController.selectPlayerData = this.militaryPlayerData;
            Panel.ShowSpyOnTip();
        }
    }

    public void SetIndex(int index)
    {
        this.index = index;
    }

    private MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }
}
