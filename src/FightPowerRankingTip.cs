/*
 * Shows a player's rank, fight power and surpass percentage, anchored to a given object.
 */
using UnityEngine;

public class FightPowerRankingTip : MonoBehaviour
{
    public UILabel labRanking;
    public UILabel labFightPower;
    public UILabel labSurpassPlayer;

    public void SetContents(int ranking, int fightPower, ushort surpassPlayer, GameObject anchorObj)
    {
        // The anchor is enabled only after its container is set, so it positions against
        // anchorObj.
        GetComponent<UIAnchor>().container = anchorObj;
        GetComponent<UIAnchor>().enabled = true;

        labRanking.text = ranking.ToString();
        labFightPower.text = fightPower.ToString();
        string str = Config.ConfigString[1699];
        // E.g. surpassPlayer 75 replaces {a} with "[40E0D0]75%[-]", a coloured percentage.
        labSurpassPlayer.text = str.Replace("{a}", "[40E0D0]" + surpassPlayer + "%[-]");
    }

    public void OnClose()
    {
        NGUITools.Destroy(this.gameObject);
    }
}
