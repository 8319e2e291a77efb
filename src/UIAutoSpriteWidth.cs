/*
 * Adds the extra screen width BasePanel.AppendWidth, or half of it, to a sprite's width at start;
 * a texture is widened only when no sprite is present.
 */
using UnityEngine;

public class UIAutoSpriteWidth : MonoBehaviour {
    public bool isUseHalfScreen;
    
    void Start()
    {
        UISprite sprite = GetComponent<UISprite>();
        UITexture texture = GetComponent<UITexture>();
        int tAppendWidth = BasePanel.AppendWidth;
        if (isUseHalfScreen)
        {
            tAppendWidth >>= 1;
        }
        if (sprite != null)
        {
            // The result is the current width plus the extra.
            sprite.width = (int)sprite.localSize.x + tAppendWidth;
        }
        else if (texture != null)
        {
            texture.width = (int)texture.localSize.x + tAppendWidth;
        }
        else
        {
            Debug.LogError("This script need a 'Sprite' or 'Texture' object!");
        }
    }
}
