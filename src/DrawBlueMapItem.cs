/*
 * Draws the card for one draw level. SetItemValue stores the data and redraws it. An open level
 * shows its free draws and stars, while a locked one shows its requirements on a gray texture.
 * OnClick opens the detail of an open level on DrawBlueMapPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawBlueMapItem : MonoBehaviour , IItemValue
{
    public UILabel labNeedLv;
    public UILabel labNeedPretige;
    public UILabel labFreeChange;
    public GameObject lockObj;
    public GameObject starObj;
    public GameObject noStarObj;
    public UITexture texture;
    public List<GameObject> starList;
    private DrawBlueMapData drawBlueMapData;

    public void SetItemValue(object item)
    {
        drawBlueMapData = (DrawBlueMapData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return drawBlueMapData;
    }
    
    public void Refresh()
    {
        if (drawBlueMapData.IsOpen)
        {
            lockObj.SetActive(false);
            labNeedLv.text = "";
            labNeedPretige.text = "";
            // The free-draw line appears only while free draws remain, for example the config text
            // followed by x2.
            if (drawBlueMapData.freeTime > 0)
            {
                labFreeChange.text = Config.ConfigString[987] + "x" + drawBlueMapData.freeTime;
            }
            else
            {
                labFreeChange.text = "";
            }

            // The level sets the star count: level 2 lights the first two entries of starList, and
            // level 0 shows noStarObj instead.
            if (drawBlueMapData.level > 0)
            {
                noStarObj.SetActive(false);
                starObj.SetActive(true);
                for (int i = 0; i < starList.Count; i++)
                {
                    if (i < drawBlueMapData.level)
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
                noStarObj.SetActive(true);
                starObj.SetActive(false);
            }

            texture.color = Color.white;
        }
        else
        {
            // In the America area the lock object stays hidden even on locked cards.
            if (AccountControl.GetInstance().GetAreaType() != AreaType.America)
            {
                lockObj.SetActive(true);      
            }
            else
            {
                lockObj.SetActive(false);
            }
       
            starObj.SetActive(false);
            noStarObj.SetActive(false);
            labFreeChange.text = "";
            // Uses the same requirement text as the factory cards: levels above 1 add the rank,
            // and level 1 shows only the player level.
            if (drawBlueMapData.level > 1)
            {
                string isShowString = Config.ConfigString[966].Replace("{PlayerLevel}", drawBlueMapData.drawBlueMapInfo.needLv.ToString());
                string rankString = "";
                MilitaryRankInfo rankInfo = MilitaryRankPool.GetMilitaryRankInfo(drawBlueMapData.drawBlueMapInfo.needRankLv);
                if (rankInfo != null)
                {
                    rankString = rankInfo.militaryName;
                }

                isShowString = isShowString.Replace("{Rank}", rankString);

                labNeedLv.text = isShowString.Replace(@"\n", "\n");
            }
            else
            {

                labNeedLv.text = Config.ConfigString[1000].Replace("{PlayerLevel}", drawBlueMapData.drawBlueMapInfo.needLv.ToString());
            }
            // The required prestige is formatted through the player's ToChineseK before it fills
            // the placeholder.
            labNeedPretige.text = Config.ConfigString[967].Replace("{prestige}", GameManager.GetInstance().GetPlayer().ToChineseK(drawBlueMapData.drawBlueMapInfo.needCredit));
            texture.color = Config.GetColorOfGray();
        }

    }

    public void OnClick()
    {
        // Clicks on locked cards are ignored.
        if (drawBlueMapData.IsOpen)
        {
            DrawBlueMapPanel panel = PanelManager.GetInstance().GetPanel(Config.DrawBlueMapPanel) as DrawBlueMapPanel;
            if (panel != null)
            {
                panel.ShowDrawMapDetail(drawBlueMapData);
            }
        }
    }
}
