/*
 * Shows a time value as digit sprites, each digit picking the sprite named startStr followed by
 * that digit. SetTime fills four sprites as mm:ss. SetTimeHour fills six as hh:mm:ss, or seven
 * with a hundreds-of-hours digit when the array holds more than six.
 */
using UnityEngine;

public class TimeNum : MonoBehaviour {

    public UISprite[] spriteList;

    public string startStr = string.Empty;

	void Start () {

	}
	
	void Update () {
	
	}

    public void SetTime(float time)
    {
        // For example, 125 seconds gives min 2 and sec 5, so the sprites get "0","2","0","5" after
        // startStr. Minutes above 99 put two digits into the first name.
        int min = (int)(time / 60);
        int sec = (int)(time % 60);
        spriteList[0].spriteName =startStr + (min / 10).ToString();
        spriteList[1].spriteName = startStr + (min % 10).ToString();
        spriteList[2].spriteName = startStr + (sec / 10).ToString();
        spriteList[3].spriteName = startStr + (sec % 10).ToString();
    }

    public void SetTimeHour(float time)
    {
        int hour = (int)(time / 3600);
        int min = (int)((time % 3600) / 60);
        int sec = (int)((time % 3600) % 60);
        if (spriteList.Length > 6)
        {
            // The hundreds digit is hidden when zero. So 123 hours shows "1","2","3", while 23
            // hours hides slot 0 and shows "2","3".
            if (hour / 100 > 0)
            {
                spriteList[0].gameObject.SetActive(true);
                spriteList[0].spriteName = startStr + (hour / 100).ToString();
            } else
            {
                spriteList[0].gameObject.SetActive(false);
            }

            spriteList[1].spriteName = startStr + ((hour%100) / 10).ToString();
            spriteList[2].spriteName = startStr + ((hour % 100)% 10).ToString();
            spriteList[3].spriteName = startStr + (min / 10).ToString();
            spriteList[4].spriteName = startStr + (min % 10).ToString();
            spriteList[5].spriteName = startStr + (sec / 10).ToString();
            spriteList[6].spriteName = startStr + (sec % 10).ToString();
        } else
        {
            spriteList[0].spriteName = startStr + (hour / 10).ToString();
            spriteList[1].spriteName = startStr + (hour % 10).ToString();
            spriteList[2].spriteName = startStr + (min / 10).ToString();
            spriteList[3].spriteName = startStr + (min % 10).ToString();
            spriteList[4].spriteName = startStr + (sec / 10).ToString();
            spriteList[5].spriteName = startStr + (sec % 10).ToString();
        }
    }
}
