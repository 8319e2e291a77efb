using UnityEngine;

/// <summary>
/// The camera that shows the selected ship's model in the ship house; a drag turns the model
/// round, except while a guide has it held (IsGuide).
/// </summary>
public class ShipCamera : MonoBehaviour
{
    public static ShipCamera instance;

    public Transform target;
    public float rotateSpeed = 0.5f;
    public bool IsGuide;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (IsGuide || target == null)
        {
            return;
        }
        target.Rotate(0f, -delta.x * rotateSpeed, 0f);
    }
}
