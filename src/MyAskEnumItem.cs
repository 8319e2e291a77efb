/*
 * Category button for the support panel. onPressed maps the clicked object's name, which the panel
 * sets to BTElement0 to 3, onto the static curAskType shared by all buttons. SetLight and SetDark
 * toggle the highlight background and the text color.
 */
using UnityEngine;
public class MyAskEnumItem : MonoBehaviour {
	public enum askType
	{
		bug,
		set,
		pay,
		other,
	}
	public GameObject UIBG;
	public UILabel uilable;
	public string curGo;
	public static askType curAskType = askType.bug;
	private bool ispre;
	public void Show()
	{
		UIBG.SetActive (false);
		ispre = false;
	}
	public void onPressed(GameObject go)
	{
		if(go.name == "BTElement0")
		{
			curAskType = askType.bug;
		}
		else if(go.name == "BTElement1")
		{
			curAskType = askType.set;
		}
		else if(go.name == "BTElement2")
		{
			curAskType = askType.pay;
		}
		else
		{
			// Any other name falls back to other.
			curAskType = askType.other;
		}

	}	

	public void SetLight()
	{
		this.UIBG.gameObject.SetActive(true);
		uilable.color = Color.green;
	}
	public void SetDark()
	{
		UIBG.gameObject.SetActive(false);
		uilable.color = new Color(0.29f,0.79f,1f);
	}
}
