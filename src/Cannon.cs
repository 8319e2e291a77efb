using UnityEngine;

/// <summary>
/// One gun of a warship: its aiming axes, and the scale and position that CannonPool's table keeps.
/// </summary>
public class Cannon : MonoBehaviour
{
    public ArtilleryType cannonType;
    public Vector3 leftSightAxis = Vector3.left;
    public Vector3 righSightAxis = Vector3.right;
    public bool needBase;
    public float radius = 1f;
    public GameObject newCannon;
    public GameObject cannonBase;
    [HideInInspector]
    public WarShip belongTo;
}
