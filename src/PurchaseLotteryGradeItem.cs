using UnityEngine;

/// <summary>
/// One tier of the purchase lottery: its recharge amount and draws left; a click makes it the tier shown.
/// </summary>
public class PurchaseLotteryGradeItem : MonoBehaviour
{
    public UILabel moneyLabel;
    public UILabel countLabel;
    public GameObject selectObj;
    private PurchaseLotteryGrade grade;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = go => OnSelect();
    }

    public void SetItem(PurchaseLotteryGrade data)
    {
        grade = data;
        moneyLabel.text = grade.money.ToString();
        countLabel.text = grade.lastCount.ToString();
        selectObj.SetActive(grade.money == Manager.curGradeMoney);
    }

    public void OnSelect()
    {
        Manager.curGradeMoney = grade.money;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private static LimitActivityController.PurchaseLotteryManager Manager
    {
        get { return ((LimitActivityController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY)).purchaseLotteryManager; }
    }
}
