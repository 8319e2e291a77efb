/*
 * Draws the card for one factory level in the panel's list. SetItemValue stores the data and
 * redraws it. An open level shows stars and its remaining fights; a locked level shows its player
 * level, rank and prestige requirements on a gray background. Clicking an open level with fights
 * left opens its detail on BattleShipFactoryPanel, and with no fights left tip 5303 is shown
 * instead.
 */
using UnityEngine;

public class BattleShipFactoryItem : MonoBehaviour ,IItemValue
{
    public UILabel labPlayerLv;
    public UILabel labPretige;
    public UILabel labCount;
    public GameObject stars;
    public GameObject lockObj;
    public UITexture textureBg;
    
    private BattleShipFactoryData factoryData;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => OnSelectFactory();
    }

    public void SetItemValue(object item)
    {
        factoryData = (BattleShipFactoryData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return factoryData;
    }

    public void Refresh()
    {
        if (factoryData.IsOpen)
        {
            stars.SetActive(true);
            lockObj.SetActive(false);
            labPlayerLv.text = "";
            labPretige.text = "";
            // Config text followed by the count in the green color code, for example x3.
            labCount.text = Config.ConfigString[968] + "[00ff00]x" + factoryData.fightTime;
            textureBg.color = new Color(1f,1f,1f);
        }
        else
        {
            stars.SetActive(false);
            lockObj.SetActive(true);
            // In the America area the lock object stays active, but its UILabel is disabled.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
            {
                lockObj.GetComponent<UILabel>().enabled = false;
            }
            // Levels above 1 use a template with player level and rank placeholders, and the
            // literal backslash-n sequences in it become line breaks; level 1 uses a template with
            // the player level only.
            if (factoryData.level > 1)
            {
                string isShowString = Config.ConfigString[966].Replace("{PlayerLevel}", factoryData.battleShipFactoryInfo.needLv.ToString());
                string rankString = "";
                MilitaryRankInfo rankInfo = MilitaryRankPool.GetMilitaryRankInfo(factoryData.battleShipFactoryInfo.needRankLv);
                // An unknown rank replaces the placeholder with empty text.
                if (rankInfo != null)
                {
                    rankString = rankInfo.militaryName;
                }

                isShowString = isShowString.Replace("{Rank}", rankString);
                labPlayerLv.text = isShowString.Replace(@"\n", "\n");
            }
            else
            {
               
                labPlayerLv.text = Config.ConfigString[1000].Replace("{PlayerLevel}", factoryData.battleShipFactoryInfo.needLv.ToString());
            }

            labPretige.text = Config.ConfigString[967].Replace("{prestige}", factoryData.battleShipFactoryInfo.needCredit.ToString());
            labCount.text = "";
            textureBg.color = Config.GetColorOfGray();
        }
    }

    public void OnSelectFactory()
    {
        // Clicks on locked levels are ignored.
        if (factoryData.IsOpen)
        {
            if (factoryData.fightTime > 0)
            {
                BattleShipFactoryPanel panel = PanelManager.GetInstance().GetPanel(Config.BattleShipFactoryPanel) as BattleShipFactoryPanel;
                if (panel != null)
                {
                    panel.ShowFactoryDetail(factoryData);
                }
            }
            else
            {
                TipManager.GetInstance().ShowTip(5303);
            }
        }

    }
}
