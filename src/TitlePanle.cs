/*
 * A top bar that shows the player's resources: five amounts formatted through Player.ToChineseK
 * and diamonds as a plain number. The labels are written in Start and again by Refresh, which also
 * runs BasePanel.Refresh. Enabling the object plays its default animation if one is attached.
 * GetTrans maps a mine's building view to the label of the resource that mine yields.
 */
using UnityEngine;

public class TitlePanle : BasePanel
{
    public UILabel IronNum;
    public UILabel OilNum;
    public UILabel GoldNum;
    public UILabel ColorNum;
    public UILabel PartNum;
    public UILabel DiamondNum;
    Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }
    void Start()
    {
        OilNum.text = player.ToChineseK(player.Oil);
        IronNum.text = player.ToChineseK(player.Iron);
        GoldNum.text = player.ToChineseK(player.gold);
        ColorNum.text = player.ToChineseK(player.ColorMetal);
        PartNum.text = player.ToChineseK(player.PartsSpare);
        DiamondNum.text = player.Diamond.ToString();

        // Start writes the labels itself and then calls Refresh, which writes the same values
        // again and also runs the base refresh.
        Refresh();
    }
    private void OnEnable()
    {
        if (GetComponent<Animation>())
        {
           
            GetComponent<Animation>().Play();
        }
    }
    public override void Refresh()
    {
        base.Refresh();
        OilNum.text = player.ToChineseK(player.Oil);
        IronNum.text = player.ToChineseK(player.Iron);
        GoldNum.text = player.ToChineseK(player.gold);
        ColorNum.text = player.ToChineseK(player.ColorMetal);
        PartNum.text = player.ToChineseK(player.PartsSpare);
        DiamondNum.text = player.Diamond.ToString();


    }
    void ReturnBack()
    {
        // Going back is left to PanelManager, which shows whichever window came before.
        PanelManager.GetInstance().ShowPreviousWindow();
    }
    public Transform GetTrans(BuildView view) {
        // Only the five mine types map to a label, and diamonds have no case. Any other building
        // logs an error and returns null, so callers must handle a null transform.
        switch (view.GetBuilding().getBuildingType())
        {
            case BuildingType.OILMINE:
                return OilNum.transform;
            case BuildingType.GOLDMINE:
                return GoldNum.transform;
            case BuildingType.COLORMETALMINE:
                return ColorNum.transform;
            case BuildingType.PRECISIONPARTMINE:
                return PartNum.transform;
            case BuildingType.STEELMINE:
                return IronNum.transform;
            default:
                Debug.LogError("can't find this mine");
                return null;
        }
    }
}
