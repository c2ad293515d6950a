// Stand-in for the NGUI UI toolkit's UITexture: a widget showing a whole texture (for instance one
// loaded from the web). Nothing is drawn; the texture is kept as set.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
