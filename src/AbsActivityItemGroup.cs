/*
 * Base for components that fill a UIGrid with activity items; subclasses supply setup, refresh and
 * their activity type.
 */
using UnityEngine;

public abstract class AbsActivityItemGroup : MonoBehaviour
{
    public UIGrid grid;
    protected GameObject itemPrefab;

    protected ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }
    public abstract void Init();
    public abstract void Refresh();
    public abstract ActivityType GetActivityType();
}
