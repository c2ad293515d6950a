// Stand-in for the NGUI UI toolkit's TweenAlpha: fades the alpha of the object's widget or panel
// (UIRect) from 'from' to 'to'. On an object with neither, the value is only kept.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mValue = 1f;

    UIRect cachedRect
    {
        get
        {
            if (mRect == null)
            {
                UIRect[] rects = GetComponents<UIRect>();
                mRect = rects.Length > 0 ? rects[0] : null;
            }
            return mRect;
        }
    }

    public float value
    {
        get { return cachedRect != null ? cachedRect.alpha : mValue; }
        set
        {
            mValue = value;
            if (cachedRect != null) cachedRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    protected override void SetStartToCurrentValue() { from = value; }

    protected override void SetEndToCurrentValue() { to = value; }
}
