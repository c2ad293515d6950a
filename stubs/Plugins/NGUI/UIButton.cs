// Stand-in for the NGUI UI toolkit's UIButton: a clickable button that runs its onClick delegates
// when it gets the click message, and whose normal sprite name is shown on the object's sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;

    /// <summary>Sprite shown while the button is in its normal state; setting it shows it at once.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
