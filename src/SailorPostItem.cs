using UnityEngine;

/// <summary>
/// One crew post of a ship's cabin: the crew member on it, or why it is empty (state from the
/// cabin: 0 locked, otherwise open).
/// </summary>
public class SailorPostItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public GameObject lockObj;
    public GameObject emptyObj;
    public GameObject buttons;

    private SailorType sailorType;
    private byte state;
    private SailorData sailorData;

    public void SetSailorTypeAndState(SailorType type, byte positionState)
    {
        sailorType = type;
        state = positionState;
    }

    public void SetItemValue(object item)
    {
        sailorData = item as SailorData;
        bool locked = state == 0;
        lockObj.SetActive(locked);
        emptyObj.SetActive(!locked && sailorData == null);
        icon.gameObject.SetActive(sailorData != null);
        if (sailorData != null && sailorData.sailorInfo != null)
        {
            icon.SetIcon(sailorData.sailorInfo);
            labName.text = sailorData.sailorInfo.name;
        }
        else
        {
            labName.text = string.Empty;
        }
    }

    public object GetItemValue()
    {
        return sailorData;
    }

    /// <summary>
    /// Only the post owning `button` keeps its buttons shown.
    /// </summary>
    public void ResetButtons(GameObject button)
    {
        if (buttons != null)
        {
            buttons.SetActive(button != null && button.transform.IsChildOf(transform));
        }
    }
}
