using UnityEngine;

/// <summary>
/// A warship in the scene, with its guns in the order that CannonPool's table numbers them.
/// </summary>
public class WarShip : MonoBehaviour
{
    public Cannon[] cannons = new Cannon[0];
}
