/*
 * Fills a detail popup for one item, chosen by the runtime type of the object passed to SetGoods.
 * Backpack items and mall goods both resolve to a BackpackInfo and show name, owned count and
 * descriptions; sailors and captains show only a name and icon, with the other labels cleared. For
 * any other type the labels stay as they were, but the quality border is still set.
 */
using UnityEngine;

public class AllGoodsDetailTip : MonoBehaviour
{
    public UILabel Label_Name;
    public UILabel Label_Count;
    public UILabel Label_Info;
    public UILabel Label_Text;
    public UILabel Label_CountFont;
    public UIIcon Icon;
    public UISprite qSprite;

    /// <summary>
    /// Looks the controller up on every access instead of caching it.
    /// </summary>
    private BackpackController backpackControler
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }



    public void SetGoods(object goods)
    {
        if (goods is BackpackInfo)
        {
            BackpackInfo bagInfo = (BackpackInfo)goods;
            if (bagInfo != null)
            {
                Label_Name.text = bagInfo.name;
                // The owned count comes from the player's backpack; an item the player has none of
                // has no data and shows "0".
                BackpackData data = backpackControler.GetData(bagInfo.id);
                if (data != null)
                {
                    Label_Count.text = data.num.ToString();
                }
                else
                {
                    Label_Count.text = "0";
                }

                Label_Info.text = bagInfo.getDescription;
                // Turns literal backslash-n pairs in the config text into real line breaks.
                Label_Text.text = bagInfo.description.Replace("\\n", "\n");
                NGUITools.SetActive(Icon.gameObject, true);
                Icon.SetIcon(goods, 68, 68);
            }
        }
        else if (goods is MallGoodsInfo)
        {
            // Mall goods are mapped to their backpack entry by id; if no entry exists, nothing is
            // changed.
            BackpackInfo bagInfo = ItemPool.GetBackPackInfo(((MallGoodsInfo)goods).id);
            if (bagInfo != null)
            {
                Label_Name.text = bagInfo.name;
                BackpackData data = backpackControler.GetData(bagInfo.id);
                if (data != null)
                {
                    Label_Count.text = data.num.ToString();
                }
                else
                {
                    Label_Count.text = "0";
                }

                Label_Info.text = bagInfo.getDescription;
                Label_Text.text = bagInfo.description.Replace("\\n", "\n");
                NGUITools.SetActive(Icon.gameObject, true);
                // The icon receives the original mall goods object, not the resolved backpack
                // entry.
                Icon.SetIcon(goods, 68, 68);
            }
        }
        else if (goods is SailorInfo)
        {
            SailorInfo s = (SailorInfo)goods;
            Label_Name.text = s.name;
            Label_Text.text = string.Empty;
            Label_Count.text = string.Empty;
            Label_Info.text = string.Empty;
            NGUITools.SetActive(Icon.gameObject, true);
            Icon.SetIcon(goods, 68, 68);
        }
        else if (goods is OfficerInfo)
        {
            OfficerInfo o = (OfficerInfo)goods;
            Label_Name.text = o.name;
            Label_Text.text = string.Empty;
            Label_Count.text = string.Empty;
            Label_Info.text = string.Empty;
            NGUITools.SetActive(Icon.gameObject, true);
            Icon.SetIcon(goods, 68, 68);
        }
        // The Object cast uses Unity's existence check, so an unassigned or destroyed sprite is
        // skipped.
        if ((Object)qSprite)
        {
            qSprite.spriteName = Config.GetQualityBorderSpriteName(goods);
        }
    }

    public void BtnClose()
    {
        NGUITools.Destroy(this.gameObject);
    }


}
