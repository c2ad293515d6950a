// Stand-in for the NGUI UI toolkit's UITweener: the base of the Tween* components, which move one
// value of their object from 'from' to 'to' over 'duration' seconds. While enabled it waits 'delay'
// seconds, then advances with the frame time (Time.deltaTime) and samples the eased factor. A Once
// tween that reaches its end switches itself off and runs its onFinished delegates (then
// UITweener.current is the tween that finished); Loop starts over, PingPong turns round.
// A tween put on an object starts with from and to at the object's current value, as one freshly put
// on an object in the editor does, so one whose values no code sets leaves the object as it is.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mDelayLeft = 0f;
    float mAmountPerDelta = 1000f;
    float mFactor = 0f;

    /// <summary>Speed and direction of the factor per second (negative while playing in reverse).</summary>
    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f;
            float d = 1f / duration;
            if (mAmountPerDelta != d) mAmountPerDelta = mAmountPerDelta < 0f ? -d : d;
            return mAmountPerDelta;
        }
    }

    // Put on an object, a tween starts with from and to at the object's current value (a copy then
    // takes the original's values).
    protected UITweener()
    {
        if ((object)gameObject == null) return;
        SetStartToCurrentValue();
        SetEndToCurrentValue();
    }

    void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
            delta = 0f;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            // The part of the frame after the delay ran out counts towards the tween.
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += (duration == 0f) ? 1f : amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current != this)
            {
                UITweener before = current;
                current = this;
                try { EventDelegate.Execute(onFinished); }
                finally { current = before; }
            }
        }
        else Sample(mFactor, false);
    }

    /// <summary>Adds a delegate run when the tween finishes.</summary>
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    /// <summary>Applies the eased value for the factor (0 to 1) to the object.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                break;
            case Method.EaseInOut:
                float pi2 = Mathf.PI * 2f;
                val = val - Mathf.Sin(val * pi2) / pi2;
                break;
            case Method.BounceIn:
                val = BounceLogic(val);
                break;
        }
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f) val = 7.5685f * val * val;
        else if (val < 0.727272f) val = 7.5625f * (val -= 0.545454f) * val + 0.75f;
        else if (val < 0.909090f) val = 7.5625f * (val -= 0.818181f) * val + 0.9375f;
        else val = 7.5625f * (val -= 0.9545454f) * val + 0.984375f;
        return val;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    /// <summary>Plays from the current factor towards 'to' (forward) or 'from' (reverse).</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        Update();
    }

    /// <summary>Puts the tween back at its start for the current direction ('from' forward, 'to' in
    /// reverse) so the next play runs it whole again, delay included.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected abstract void SetStartToCurrentValue();

    protected abstract void SetEndToCurrentValue();

    /// <summary>Starts a tween of type T on the object (added when missing) from its start.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
