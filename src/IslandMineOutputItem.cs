using UnityEngine;

/// <summary>
/// An island the union has captured from another one, and the oil it yields.
/// </summary>
public class IslandMineOutputItem : MonoBehaviour
{
    public UIIcon islandIcon;
    public UILabel labUnion;
    public UILabel labIslandLv;
    public UILabel labOutput;

    public void SetItemValue(CrossNationIsland island)
    {
        islandIcon.SetIcon(island.Icon);
        labUnion.text = island.ServerName + " " + island.UnionName;
        labIslandLv.text = island.IslandLvName;
        labOutput.text = "+" + island.output;
    }
}
