using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of stars: the first star are lit, up to maxStar are shown.
/// </summary>
public class UIStar : MonoBehaviour
{
    public List<UISprite> starList = new List<UISprite>();
    public string lightSprite = "star_liang";
    public string darkSprite = "star_an";

    public void SetStar(int star, int maxStar)
    {
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].gameObject.SetActive(i < maxStar);
            starList[i].spriteName = i < star ? lightSprite : darkSprite;
        }
    }
}
