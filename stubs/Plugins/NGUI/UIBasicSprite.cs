// Stand-in for the NGUI UI toolkit's UIBasicSprite: the base of sprite-like widgets, holding the
// flip and fill settings. Nothing is drawn; the values are kept.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    [SerializeField] protected Flip mFlip = Flip.Nothing;
    [SerializeField] protected float mFillAmount = 1.0f;

    public Flip flip
    {
        get { return mFlip; }
        set { mFlip = value; }
    }

    /// <summary>Filled part of the sprite, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
