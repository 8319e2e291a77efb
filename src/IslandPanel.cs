using UnityEngine;

/// <summary>
/// The island view inside the player panel: tapping a building opens its menu (buildItem);
/// looking at a building keeps the menu on it until Cancel.
/// </summary>
public class IslandPanel : MonoBehaviour
{
    private static IslandPanel instance;
    public BuildFunctionItem buildItem;
    // The island scene isn't written: its camera rig lives here, so the buildings take taps.
    public BuildingCamera buildingCamera;
    private BuildView currentView;

    public static IslandPanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        // The menu's cancel window stands beside it on the island, hidden until the menu hands over to it.
        buildItem.WarningWindow.transform.parent = transform;
        buildItem.WarningWindow.SetActive(false);
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// One view for each building the server opened, handed its building by BuildViewManager.Init
    /// as the scene's views are.
    /// </summary>
    public void ShowBuildings()
    {
        BuildViewManager manager = GetComponent<BuildViewManager>();
        if (manager == null)
            manager = gameObject.AddComponent<BuildViewManager>();
        ConstructionController controller = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        GameObject prefab = Resources.Load(Config.ComponentItemPath + "BuildView") as GameObject;
        foreach (BuildingType type in System.Enum.GetValues(typeof(BuildingType)))
        {
            if (controller.GetBuilding((int)type).GetBuildingState() == BuildingState.CLOSED || manager.buildViewList.Exists(v => v.Type == type))
                continue;
            BuildView view = NGUITools.AddChild(gameObject, prefab).GetComponent<BuildView>();
            view.name = type.ToString();
            view.Type = type;
            manager.buildViewList.Add(view);
        }
        manager.Init();
    }

    public void ClickBuildView(BuildView view)
    {
        // A tap on a building ends the look at the one before.
        if (currentView != view)
            EndLook();
        currentView = view;
        buildItem.gameObject.SetActive(true);
        buildItem.SetItemValue(view);
    }

    /// <summary>
    /// Shows the building's level and name over it; the back key leaves through Cancel.
    /// </summary>
    public void LookAtBuilding(Construction building)
    {
        if (PlayerPanel.instance != null)
            PlayerPanel.instance.IsLookingBuild = true;
        buildItem.buildItem.gameObject.SetActive(true);
        buildItem.buildItem.SetItemValue(building);
    }

    public void Cancel()
    {
        buildItem.gameObject.SetActive(false);
        EndLook();
        currentView = null;
    }

    private void EndLook()
    {
        buildItem.buildItem.gameObject.SetActive(false);
        if (PlayerPanel.instance != null)
            PlayerPanel.instance.IsLookingBuild = false;
    }
}
