/*
 * Each call to Show puts the text of one randomly chosen tip from PlayerPool on the label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipsInfoItem : MonoBehaviour
{
    TipsInfo info;
    public UILabel infoLabel;


    public void Show()
    {
        List<TipsInfo> list = PlayerPool.GetTipsInfoList();
        // The upper bound is exclusive, so r lies between 0 and Count - 1.
        int r = UnityEngine.Random.Range(0, list.Count);
        info = list[r];
        if (info != null)
        {
            infoLabel.text = info.describe;
        }
    }
}
