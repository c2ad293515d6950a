// Stand-in for the NGUI UI toolkit's UISprite: a widget showing one named sprite of an atlas.
// Nothing is drawn; the sprite name and atlas are kept as set.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName = "";
    UIAtlas mAtlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }
}
