using UnityEngine;

/// <summary>
/// A carrier's plane: flies along its forward direction until it is given back to its pool.
/// </summary>
public class Aircraft : MonoBehaviour
{
    public float speed = 60f;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }
}
