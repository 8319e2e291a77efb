using UnityEngine;

/// <summary>
/// The scene object of one part of a ship (a gun, the bridge, ...), tied to its unit by
/// IUnit.SetCoordinate.
/// </summary>
public class Unit : MonoBehaviour
{
}
