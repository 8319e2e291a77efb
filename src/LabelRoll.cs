using UnityEngine;

/// <summary>
/// Rolls a label's number up from an old value to a new one over `duration` seconds, as
/// prefix + number + end text.
/// </summary>
public class LabelRoll : MonoBehaviour
{
    public UILabel label;
    public float duration = 1f;

    private string endStr = string.Empty;
    private string prefix = string.Empty;
    private int fromNum;
    private int toNum;
    private float startTime;
    private bool rolling;

    public void SetEndStr(string str)
    {
        endStr = str;
    }

    public void SetNum(int from, int to, string prefix)
    {
        fromNum = from;
        toNum = to;
        this.prefix = prefix;
        startTime = Time.time;
        rolling = true;
        Show(from);
    }

    void Update()
    {
        if (!rolling)
        {
            return;
        }
        float t = duration > 0 ? (Time.time - startTime) / duration : 1f;
        if (t >= 1f)
        {
            rolling = false;
            Show(toNum);
        }
        else
        {
            Show(fromNum + (int)((toNum - fromNum) * t));
        }
    }

    private void Show(int num)
    {
        label.text = prefix + num + endStr;
    }
}
