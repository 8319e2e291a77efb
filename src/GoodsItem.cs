/*
 * Binds one backpack entry to a row with its name, "x" count, icons and quality border, or hides
 * the row when given null.
 */
using UnityEngine;

public class GoodsItem : MonoBehaviour,IItemValue
{
    public BackpackData data;
    public UISprite background;
    public UILabel Label_name;
    public UIIcon GoodsIcon;//物品icon
    public UIIcon IconAni;//物品播放动画icon,为该物品上最高icon
    public UILabel label_num;
    public UISprite border;
    public void SetItemValue(object item)
    {
        if(item != null)
        {
            // The cast throws on anything that is not BackpackData; optional widgets are skipped
            // when unassigned.
            data = (BackpackData)item;
            if(Label_name)
            Label_name.text = data.GetInfo().name;
            if (label_num)
            {
                label_num.text = "x" + data.num;
            }
            if (GoodsIcon)
            {
                GoodsIcon.SetIcon(data);
            }
            if (IconAni)
            {
                IconAni.SetIcon(data);
            }
            this.gameObject.SetActive(true);
            if(border!=null)
            {
                border.spriteName = Config.GetQualityForSpriteName(data.GetInfo().quality);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public object GetItemValue()
    {
        // Returns the component itself, not the stored data.
        return this;
    }
    public void Show()
    {
        // Needs data from an earlier non-null SetItemValue.
        TipManager.GetInstance().ShowAllGoodsDetailTip(data.GetInfo());
    }
}
