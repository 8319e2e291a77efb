/*
 * Each time it is enabled, stretches a widget to cover the screen in UI units, per axis as
 * flagged, plus two units.
 */
using UnityEngine;

public class UIFullBackgroup : MonoBehaviour {

    public bool IsFullWidth = true;
    public bool IsFullHeight = true;

    void OnEnable()
    {
        UIRoot root = GameManager.GetInstance().uiRoot;

        if (root != null)
        {
            // Example: activeHeight 640 on a 1280×720 screen gives a factor of about 0.889, so the
            // height is 640 and the width 1138.
            float scaleFactor = (float)root.activeHeight / (float)Screen.height;

            int height = Mathf.CeilToInt(Screen.height * scaleFactor);
            int width = Mathf.CeilToInt(Screen.width * scaleFactor);
            UIWidget widget = GetComponent<UIWidget>();

            if (IsFullWidth)
            {
                widget.width = width + 2;
            }

            if (IsFullHeight)
            {
                widget.height = height + 2;
            }
        }
    }
}
