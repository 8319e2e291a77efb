/*
 * Shows an integer as a row of digit sprites. Each sprite slot takes one character of the number,
 * named imgNumStarStr plus that digit, and slots past the number's length are hidden. For example,
 * 42 with three slots shows prefix+"4" and prefix+"2" and hides the third slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImgNum : MonoBehaviour {
	public List<UISprite> numList;
	public string imgNumStarStr;
	
	public int Num
	{
		set
		{
			string str = value.ToString();
			for(int i=0;i<numList.Count;i++)
			{
				if(i<str.Length)
				{
					numList[i].gameObject.SetActive(true);
					numList[i].spriteName = imgNumStarStr + str[i];
				}
				else
				{
					numList[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
