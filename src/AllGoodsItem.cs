/*
 * Shows one reward as an icon and an "x" count, colouring the background by quality only when the
 * reward is a backpack item.
 */
using UnityEngine;


public class AllGoodsItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel label_num;
    public UISprite Bg;
    private RewardData data;


    public void SetItemValue(RewardData t_data)
    {
        data = t_data;
        icon.SetIcon(data.GetRewardInfo());
        // The count goes through Currency.ToChineseK before being prefixed with "x".
        label_num.text = "x" + Currency.ToChineseK(data.rewardCount);
        if (Bg != null && data.GetRewardInfo() is BackpackInfo)
        {
            BackpackInfo bpInfo = (BackpackInfo)data.GetRewardInfo();
            Bg.spriteName = Config.GetQualityForSpriteName(bpInfo.quality);
        }
    }
    public void AnimationStart()
    {
        MusicManager.instance.Play(AudioConfig.turnTen, null);
    }
}
