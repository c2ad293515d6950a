using UnityEngine;

/// <summary>
/// The project's NGUI sprite variant: a sprite drawn with a grey shader when its button is
/// switched off. SetEnabled greys the sprite out and switches the button's collider off, so the
/// button takes no clicks, or brings both back.
/// </summary>
public class UISprite_shader : UISprite
{
    public void SetEnabled(bool isEnabled)
    {
        color = isEnabled ? Color.white : Color.gray;
        BoxCollider col = GetComponent<BoxCollider>();
        if (col != null) col.enabled = isEnabled;
    }
}
