using UnityEngine;

/// <summary>
/// One dot of a page indicator; lit for the page being shown.
/// </summary>
public class PagePoint : MonoBehaviour
{
    public GameObject lightObj;
    public GameObject darkObj;

    public void SetPoint(bool isCurrent)
    {
        lightObj.SetActive(isCurrent);
        darkObj.SetActive(!isCurrent);
    }
}
