using UnityEngine;

/// <summary>
/// One slot of the duplicate captains a star promotion consumes; null shows an empty slot.
/// </summary>
public class PrometConsumeCaptainItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public GameObject emptyObj;
    private Officer captain;

    public void SetItemValue(object item)
    {
        captain = item as Officer;
        emptyObj.SetActive(captain == null);
        icon.gameObject.SetActive(captain != null);
        if (captain != null)
            icon.SetIcon(captain.officerInfo);
    }

    public object GetItemValue()
    {
        return captain;
    }
}
