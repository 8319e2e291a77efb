using UnityEngine;

/// <summary>
/// A gain ("Prestige+20") that floats up and goes away.
/// </summary>
public class PropertyTextItem : MonoBehaviour
{
    public UILabel label;
    public float lifeTime = 1.5f;
    public float speed = 60f;
    private float startTime;

    public void SetValue(string str)
    {
        label.text = str;
        startTime = Time.time;
    }

    void Update()
    {
        transform.localPosition += new Vector3(0, speed * Time.deltaTime, 0);
        if (Time.time - startTime >= lifeTime)
            Destroy(gameObject);
    }
}
