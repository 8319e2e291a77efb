using System.Collections;
using UnityEngine;

/// <summary>
/// The island's camera rig: where it rests, the offset it keeps from a building it looks at, and
/// the object shaken for effects.
/// </summary>
public class BuildingCamera : MonoBehaviour
{
    public static BuildingCamera instance;
    // Player option: the island view may be turned.
    public static bool CanRotate = true;

    public GameObject shakeObject;
    // Where the camera rests after the island's intro.
    public Vector3 TargetVector3 = new Vector3(-10, 17, -240);
    // Offset from a building the camera moves to.
    public float LerpX = 0f;
    public float LerpZ = -60f;
    public float moveTime = 0.5f;
    // Buildings take clicks only while the camera is not moving.
    public bool CanClick = true;

    private Vector3 startPosition;
    private Quaternion startRotation;

    void Awake()
    {
        instance = this;
        Init();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    // The island scene is (re)loaded: this is where the camera rests.
    public void Init()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
        CanClick = true;
    }

    public void CameraReset()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
        CanClick = true;
    }

    // Moves to pos, then opens the building's view as a click on it would.
    public IEnumerator OpenBuilding(Vector3 pos, BuildView view)
    {
        CanClick = false;
        Vector3 from = transform.position;
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime / moveTime;
            transform.position = Vector3.Lerp(from, pos, t);
            yield return null;
        }
        CanClick = true;
        if (view != null)
        {
            view.OnClick();
        }
    }
}
