// Stand-in for the LeanTween tween library's LTDescr: one running tween, returned by the LeanTween
// calls and configured by chaining its set* methods (time, delay, orientation, completion callback;
// the easing is linear, the only one the code sets). LeanTween's runner advances it each frame.
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind { Value, MoveLocal, MoveLocalX, MoveSplineLocal }

    internal Kind kind;
    internal GameObject target;
    internal Transform trans;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool paused;
    internal bool hasStarted;
    internal bool removed;
    internal bool orientToPath;
    internal Vector3 from;
    internal Vector3 to;
    internal Vector3[] path;
    internal Action<float> onUpdateFloat;
    internal Action onComplete;
    internal Action<object> onCompleteObject;
    internal object onCompleteParam;

    /// <summary>Sets the length in seconds; a running tween keeps the share of it already done.</summary>
    public LTDescr setTime(float time)
    {
        float ratio = this.time > 0f ? passed / this.time : 0f;
        this.time = time;
        passed = time * ratio;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        return this;
    }

    /// <summary>Turns the object to look along the path while it moves.</summary>
    public LTDescr setOrientToPath(bool doesOrient)
    {
        orientToPath = doesOrient;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }
}
