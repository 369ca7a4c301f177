/*
 * Switches an NGUI sprite to a named atlas entry when that entry exists, and logs a warning
 * otherwise; SetAtlas swaps the atlas without checking the current name.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour
{
    public UISprite sprite;

    public bool makePixelPerfect = false;

    public void SetSprite(string mName)
    {
        if (sprite.atlas.GetSprite(mName) != null)
        {
            sprite.name = mName;
            sprite.spriteName = mName;
        }
        else
        {
            Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + sprite.atlas.name + " Check to see if the correct atlas is being used");
        }

        // Pixel-perfect resizing also runs when the name was rejected, so it applies to the sprite
        // that is already shown.
        if (makePixelPerfect)
        {
            sprite.MakePixelPerfect();
        }
    }

    public void SetAtlas(UIAtlas mAtlas)
    {
        sprite.atlas = mAtlas;
    }
    
}
