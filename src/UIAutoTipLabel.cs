using UnityEngine;

public class UIAutoTipLabel : MonoBehaviour {
    public UILabel tipLabel1;
	public UILabel tipLabel2; 

	public GameObject tipLabelCenter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (tipLabel2 != null && tipLabel1 != null && tipLabelCenter != null) 
		{

			// Recentres every frame by a quarter of the width difference. tipLabel2 at 120 and
			// tipLabel1 at 80 give x = -10.
			int xoffset = -(tipLabel2.width - tipLabel1.width)/4;
			tipLabelCenter.transform.localPosition = new Vector3(xoffset,0,0);

		}
	}
}
