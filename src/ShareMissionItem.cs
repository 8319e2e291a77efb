/*
 * Shows one share mission row and forwards its go button to the controller's navigation coroutine.
 */
using UnityEngine;

public class ShareMissionItem : MonoBehaviour,IItemValue
{
    private ShareMissionData sharemissiondata;
    public UILabel titleDesc;
    public UILabel curnums;
    public GameObject gotoBT;
    public GameObject isShare;
    ShareMissionController sharemissioncontroller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController; }
    }

    void Start()
    {
        UIEventListener.Get(gotoBT).onClick = go => gotopanel();
    }

    public void SetItemValue(System.Object item)
    {
        sharemissiondata = (ShareMissionData)item;
        titleDesc.text = sharemissiondata.sharemissioninfo.name;
        curnums.text = sharemissiondata.eachNums.ToString() + "/" + sharemissiondata.sharemissioninfo.times;
        // A count of at least one marks the row as shared and hides the go button; a count shown
        // as 0/1 keeps the button visible.
        if (sharemissiondata.eachNums >= 1)
        {
            isShare.SetActive(true);
            gotoBT.SetActive(false);
        }
        else
        {
            isShare.SetActive(false);
            gotoBT.SetActive(true);
        }
        
    }
    public void gotopanel()
    {
       // The coroutine is started on GameManager rather than on this item, so it is not stopped if
       // this item is disabled.
       GameManager.GetInstance().StartCoroutine(sharemissioncontroller.getgocurpanel(sharemissiondata.sharemissioninfo));
        
    }
    public System.Object GetItemValue()
    {
        return sharemissiondata;
    }
}
