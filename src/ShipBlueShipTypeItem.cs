/*
 * One entry in the blueprint panel's ship-type selector. It shows its index with a star marker, or
 * a configured label with no star for index 6 and above. On click it fetches the ShipBluePrints
 * panel and selects that index there.
 */
using UnityEngine;

public class ShipBlueShipTypeItem : MonoBehaviour
{
    public UIToggle toggle;
    public UILabel indexLabel;
    public GameObject starObj;
    private int index;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => SelectType();
    }

    public void SetItem(int tIndex, bool isSelect)
    {
        index = tIndex;

        if (index < 6) 
        {
            indexLabel.text = index.ToString();
            starObj.SetActive(true);
        }
        else 
        {
            indexLabel.text = Config.ConfigString[2712];
            starObj.SetActive(false);
        }
        
        toggle.value = isSelect;
    }

    public void SelectType() 
    {
        ShipBluePrintsPanel panel = (ShipBluePrintsPanel)PanelManager.GetInstance().GetPanel(Config.ShipBluePrints);
        
        panel.SelectShipType(index);
    }
}
