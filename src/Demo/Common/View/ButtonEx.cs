/*
 * Adds a press effect to a sprite button. On press it saves the current look and applies the
 * effect chosen by pressType, and on release it restores what it saved. BiggerAndDark scales the
 * button to 1.05 and tints the sprite, Vertical flips the sprite vertically, and none does
 * nothing. The saved fields hold meaningful values only between a press and its release.
 */
using UnityEngine;

namespace Demo.Common.View
{
  public class ButtonEx : MonoBehaviour
  {
    public enum PressType
    {
        none = 0,
        BiggerAndDark = 1,
        Vertical = 2
    }

    public ButtonEx.PressType pressType  = ButtonEx.PressType.none;

    /// <summary>
    /// Flip state saved by DoVertical and put back by UndoVertical.
    /// </summary>
    private UIBasicSprite.Flip natureflip;

    private Vector3 natureScale = Vector3.one;

    private Color natureColor = Lib.ColorUtil.GetColorByString("FFFFFFFF");

    // Use this for initialization
    void Start()
    {
        // Added with +=, so any other press handlers on the object keep running.
        UIEventListener.Get(gameObject).onPress += OnPressShowXiaoGuo;
    }

    void OnPressShowXiaoGuo(GameObject Button, bool isPressed)
    {
        if(isPressed)
        {
            switch(pressType)
            {
                case ButtonEx.PressType.BiggerAndDark:
                    DoBiggerAndDark();
                    break;
                case ButtonEx.PressType.Vertical:
                    DoVertical();
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch(pressType)
            {
                case ButtonEx.PressType.BiggerAndDark:
                    UndoBiggerAndDark();
                    break;
                case ButtonEx.PressType.Vertical:
                    UndoVertical();
                    break;
                default:
                    break;
            }
        }
    }

    void DoBiggerAndDark()
    {
        // Saves scale and color first so that UndoBiggerAndDark puts back whatever the button had,
        // not a fixed default.
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        // The two-argument Vector3 constructor leaves z at 0.
        gameObject.transform.localScale = new Vector3(1.05f,1.05f);
        gameObject.GetComponent<UISprite>().color = Lib.ColorUtil.GetColorByString("DDDDDDFF");
    }

    void UndoBiggerAndDark()
    {
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = natureColor;
    }

    void DoVertical()
    {
        natureflip = gameObject.GetComponent<UISprite>().flip;
        // Toggles only the vertical part of the flip and keeps the horizontal part: Horizontally
        // becomes Both, and Both becomes Horizontally.
        switch(natureflip)
        {
            case UIBasicSprite.Flip.Nothing:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
                break;
            case UIBasicSprite.Flip.Horizontally:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Both;
                break;
            case UIBasicSprite.Flip.Vertically:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
                break;
            case UIBasicSprite.Flip.Both:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
                break;
            default:
                break;
        }
    }

    void UndoVertical()
    {
        gameObject.GetComponent<UISprite>().flip = natureflip;
    }
  }
}
