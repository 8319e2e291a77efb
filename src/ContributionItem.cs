/*
 * One row of the guild contribution list. SetItemValue shows the currency icon and the cost and
 * reward of the next tier, or a finished state when the pool has no tier for the next count.
 * SendContribution asks the currency controller to spend the cost and hands it this object and the
 * name SureToContribution. On true, it sends the request with flag 0 and refreshes the technology
 * group and the current panel; SureToContribution sends the same request with flag 1.
 */
using UnityEngine;

public class ContributionItem : MonoBehaviour, IItemValue {

	private ContributionData data;
	private GuildController guildController{get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;}}
	private Player player{get{return GameManager.GetInstance().GetPlayer();}}
	private CurrencyController currencyController{get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;}}
	
	public UIIcon icon;
	public UILabel label_name;
	public UILabel label_dis;
	public UILabel label_times;
	public GameObject Btn_Con;

	public void SetItemValue (object item)
	{
		if(item != null)
		{
			data = (ContributionData)item;
			ContributionInfo info = data.GetInfo;
			icon.SetIcon<Currency>(data.currency);
			// A null tier means GuildPool has no entry for Times + 1. The row then shows the fixed
			// "6/6" and disables the button's collider so it takes no clicks.
			if(info != null)
			{
				label_name.text = player.ToChineseK(info.numbers);
				label_dis.text = "+" + info.value.ToString();
				int times = data.GetTimes();
				// The upper bound 6 is a literal here, not read from the data.
				label_times.text = times.ToString() + "/6";
				Btn_Con.GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				label_name.text = Config.ConfigString[29];
				label_dis.text = string.Empty;
				label_times.text = "6/6";
				Btn_Con.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	public object GetItemValue ()
	{
		return data;
	}
	
	public void SendContribution()
	{
		// Reads GetInfo again, so this needs SetItemValue to have set data and found a tier.
		if(currencyController.UseCurrency(data.currency.type, data.GetInfo.numbers, gameObject, "SureToContribution"))
		{
            GuildAction.GetInstance().SendContribution((short)guildController.CurTecData.InfoId, (byte)data.currency.type, 0);
			TechnologyGroup.GetInstance().Refresh();
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	public void SureToContribution()
	{
        GuildAction.GetInstance().SendContribution((short)guildController.CurTecData.InfoId, (byte)data.currency.type, 1);
	}
}
