/*
 * Adds the extra screen height BasePanel.AppendHeight, or half of it, to a sprite's height at
 * start, or to a texture's height if there is no sprite.
 */
using UnityEngine;

public class UIAutoSpriteHeight : MonoBehaviour {
    public bool isUseHalfScreen;

    void Start()
    {
        UISprite sprite = GetComponent<UISprite>();
        UITexture texture = GetComponent<UITexture>();
        int tAppendHeight = BasePanel.AppendHeight;
        if (isUseHalfScreen)
        {
            // The right shift halves it, so 121 becomes 60.
            tAppendHeight >>= 1;
        }
        if (sprite != null)
        {
            sprite.height = (int)sprite.localSize.y + tAppendHeight;
        }
        else if (texture != null)
        {
            texture.height = (int)texture.localSize.y + tAppendHeight;
        }
        else
        {
            Debug.LogError("This script need a 'Sprite' or 'Texture' object!");
        }
    }
}
