/*
 * Draws one activity box cell. SetItemValue takes an ActiveRrewardBoxInfo, picks a background
 * sprite and tint from its id, and shows one of three states from the controller's total activity
 * value and the box's claimed flag. Clicking the cell, wired in Start, hands the stored box to
 * ActiveRrewardPanel to show its reward tip.
 */
using UnityEngine;

/// <summary>
/// 活跃宝箱控制
/// </summary>
public class ActiveRrewardBoxItem : MonoBehaviour, IItemValue
{
    ActiveRrewardBoxInfo activerrewardboxinfo;
    public UISprite uibg;

    public GameObject obj;
    public UILabel curValue;
    public UISprite uibk;

    public GameObject isgetLabel;

    public void SetItemValue(object item)
    {
        activerrewardboxinfo = (ActiveRrewardBoxInfo)item;
        uibg.spriteName = getUIBgSpriteName(activerrewardboxinfo.id);
        // The box is locked while the total is below the server-sent requirement, and the
        // requirement number is shown. Otherwise it shows either the claimable highlight (uibk) or
        // the claimed label.
        if (activerrewardController.curAllActiveValue < activerrewardboxinfo.needLivenessValue)
        {
            obj.SetActive(true);
            uibk.gameObject.SetActive(false);
            isgetLabel.SetActive(false);
            curValue.text = activerrewardboxinfo.needLivenessValue.ToString();
        }
        else
        {
            obj.SetActive(false);
            if (activerrewardboxinfo.isGetRreward == 0)
            {
                uibk.gameObject.SetActive(true);
                // This static flag is set here only to true and this class never resets it, so it
                // stays true once any drawn box has been claimable.
                isShowPoint = true;
                isgetLabel.SetActive(false);
            }
            else 
            {
                uibk.gameObject.SetActive(false);
                isgetLabel.SetActive(true);
            }
        }


        // Ids 1, 2 and 3 get their own tints; every other id shares the last colour.
        if (activerrewardboxinfo.id == 1)
        {
            uibk.color = new Color(1, 0.6352941f, 0.4784314f);
        }
        else if (activerrewardboxinfo.id == 2)
        {
            uibk.color = new Color(1, 0.2980392f, 0.1607843f);
        }
        else if (activerrewardboxinfo.id == 3)
        {
            uibk.color = new Color(0.6235294f, 0.3450980f, 0.8823529f);
        }
        else
        {
            uibk.color = new Color(0.8823529f, 0.8588235f, 0.5294118f);
        }

    }

    void Start()
    {
        // Registered on this object's own GameObject; a click before SetItemValue passes a null
        // box to the panel.
        UIEventListener.Get(gameObject).onClick = go => getActiveRrewardBox();
    }

    /// <summary>
    /// Appends the id to a fixed prefix: id 2 gives "huoyued_xz_2".
    /// </summary>
    public string getUIBgSpriteName(int id)
    {
        string curpath = "huoyued_xz_" + id;
        return curpath;

    }

    public object GetItemValue()
    {
        return activerrewardboxinfo;
    }

    /// <summary>
    /// 打开宝箱 
    /// </summary>
    public void getActiveRrewardBox()
    {
        // 弹出面板 
        ActiveRrewardPanel.GetInstance().OnShowRewardTip(activerrewardboxinfo);
    }
    private ActiveRrewardController activerrewardController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(
           HandlerType.ActiveRreward) as ActiveRrewardController;
        }

    }
    public static bool isShowPoint = false;

}
