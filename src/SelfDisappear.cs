using UnityEngine;

/// <summary>
/// An effect that removes itself after lifetime seconds, unless told to stay until DestoryEffect.
/// </summary>
public class SelfDisappear : MonoBehaviour
{
    public float lifetime = 2f;
    private bool isTimeDestory = true;
    private float startTime;

    void OnEnable()
    {
        startTime = Time.time;
    }

    void Update()
    {
        if (isTimeDestory && lifetime >= 0 && Time.time - startTime >= lifetime)
            DestoryEffect();
    }

    public bool GetIsTimeDestory()
    {
        return isTimeDestory;
    }

    public void SetIsTimeDestory(bool value)
    {
        isTimeDestory = value;
    }

    public void DestoryEffect()
    {
        if (EffectController.instance != null)
            EffectController.instance.Remove(this);
        if (gameObject != null)
            Destroy(gameObject);
    }
}
