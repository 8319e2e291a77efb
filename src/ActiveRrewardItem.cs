/*
 * Shows one row of the liveness task list. It takes a task state object, picks which of its three
 * buttons to show, and fills the labels from the task's table row. The go button starts the
 * controller's navigation coroutine, and the locked button shows the row's unlock text as a
 * floating tip.
 */
using UnityEngine;

public class ActiveRrewardItem :MonoBehaviour,IItemValue {
	private ActiveRrewardDateInfo activerrewardinfo;
	public UILabel titleLabel;
	public UILabel descLable;
	public UILabel curfinishValue;
	public UILabel aeardLivenessValue;
    public UILabel iconAeardLivValue;
    public GameObject BT_Go;
    public GameObject BT_Get;
    public GameObject BT_Not;

    private ActiveRrewardController activerrewardController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ActiveRreward) as ActiveRrewardController; }
    }
     public void SetItemValue(object item)
     {
         activerrewardinfo = (ActiveRrewardDateInfo)item;
         FunctionShieldState tongShangState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(
                            FunctionShieldType.TongShang);
        // A row passes the level check only when isLevelOk is exactly 1; any other value shows it
        // as locked.
        if (activerrewardinfo.isLevelOk == 1)
        {
            curfinishValue.color = new Color(1, 1, 1);
            BT_Not.SetActive(false);
            // Claim shows only when IsFinish is 1 and progress equals the finish value exactly.
            // For example, 3/5 shows go, and so does 6/5.
            if (activerrewardinfo.IsFinish == 1 && activerrewardinfo.NowValues == activerrewardinfo.curactiverrewardinfo.finishValue)
            {
                BT_Get.SetActive(true);
                BT_Go.SetActive(false);
            }
            else
            {
                BT_Get.SetActive(false);
                BT_Go.SetActive(true);
            }
        }
        else
        {
            // Locked rows show their progress in red. The button switch runs only when the prefab
            // has a locked button.
            curfinishValue.color = new Color(1, 0, 0);
            if (BT_Not != null)
            {
                BT_Not.SetActive(true);
                BT_Get.SetActive(false);
                BT_Go.SetActive(false);
            }
        }
       
		if(activerrewardinfo !=null)
		{
			// The title carries the liveness reward in green NGUI colour markup, e.g. "title
			// [00ff00](label+10)[-]" for a reward of 10.
			titleLabel.text = activerrewardinfo.curactiverrewardinfo.title + " [00ff00](" + Config.ConfigString[6685] + "+" + activerrewardinfo.curactiverrewardinfo.aeardLivenessValue + ")[-]";
			descLable.text = activerrewardinfo.curactiverrewardinfo.describe;
			iconAeardLivValue.text = "+"+activerrewardinfo.curactiverrewardinfo.aeardLivenessValue.ToString ();
			// Progress reads as now/target, e.g. "3/5".
			curfinishValue.text = activerrewardinfo.NowValues + "/" + activerrewardinfo.curactiverrewardinfo.finishValue;
		}

     }

    void Start()
    {
        // The row's go and locked buttons, as the prefab wired them.
        UIEventListener.Get(BT_Go).onClick = go => goToPanel();
        UIEventListener.Get(BT_Not).onClick = go => Tip_BT_Not();
    }

    public void Tip_BT_Not()
    {
        TipManager.GetInstance().ShowFloatTip(activerrewardinfo.curactiverrewardinfo.unOpenDescribe); 
    }

	public void goToPanel(){
			// The coroutine runs on GameManager, so hiding or destroying this row does not stop
			// it.
			GameManager.GetInstance ().StartCoroutine (activerrewardController.goToCurPanel (activerrewardinfo.curactiverrewardinfo));
	}

    /// <summary>
    /// Returns the last value given to SetItemValue, or null before the first call.
    /// </summary>
    public object GetItemValue()
    {
        return activerrewardinfo; 
    }
}
