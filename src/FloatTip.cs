/*
 * Text tip that a click dismisses, after which the current panel is refreshed.
 */
using UnityEngine;

public class FloatTip : MonoBehaviour
{
    public string contents;
    public float restTime;

    public UILabel contentLabel;

    public UISprite background;

    public BoxCollider boxcollider;

    void Start()
    {
        // Start overwrites any inspector value with the configured duration.
        restTime = Config.Float_Tip_Lasts_Time;

        // Makes the click area far larger than the label, so clicks around the tip still reach
        // OnClick.
        boxcollider.size = new Vector3(3000, 3000, 1);
    }

    void Update()
    {

    }

    public void SetContents(string con)
    {
        contents = con;
        contentLabel.text = contents;
    }


    void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
