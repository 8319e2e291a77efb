using UnityEngine;

/// <summary>
/// The island view inside the player panel: tapping a building opens its menu (buildItem);
/// looking at a building keeps the menu on it until Cancel.
/// </summary>
public class IslandPanel : MonoBehaviour
{
    private static IslandPanel instance;
    public BuildFunctionItem buildItem;
    private BuildView currentView;

    public static IslandPanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void ClickBuildView(BuildView view)
    {
        currentView = view;
        buildItem.gameObject.SetActive(true);
        buildItem.SetItemValue(view);
    }

    /// <summary>
    /// Shows the building's level and name over it; the back key leaves through Cancel.
    /// </summary>
    public void LookAtBuilding(Construction building)
    {
        buildItem.gameObject.SetActive(false);
        if (PlayerPanel.instance != null)
            PlayerPanel.instance.IsLookingBuild = true;
        buildItem.buildItem.gameObject.SetActive(true);
        buildItem.buildItem.SetItemValue(building);
    }

    public void Cancel()
    {
        buildItem.gameObject.SetActive(false);
        buildItem.buildItem.gameObject.SetActive(false);
        currentView = null;
        if (PlayerPanel.instance != null)
            PlayerPanel.instance.IsLookingBuild = false;
    }
}
