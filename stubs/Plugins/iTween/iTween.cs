// Stand-in for the iTween tween library: each MoveTo/ScaleTo/FadeTo/ValueTo/Shake* call adds an
// iTween component to the target that animates over time with the frame time (Time.deltaTime):
// it waits 'delay', runs for 'time' seconds (or distance / 'speed'), eases by 'easetype', loops by
// 'looptype', calls the 'onupdate' method every frame and the 'oncomplete' method at the end, each by
// name through SendMessage on its '...target' object (default the tweened object) with its
// '...params' (ValueTo's onupdate gets the current value), and then removes itself. Argument names
// are matched without regard to case. A new tween of the same kind on an object replaces the running
// one. Without an easetype the tween runs linearly: the callers' count-downs (ValueTo from N to 0
// over N seconds) count one a second.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutCubic,
        easeOutSine,
        linear,
        easeInBack,
        easeOutBack,
        easeInElastic,
    }

    public enum LoopType
    {
        none,
        pingPong,
    }

    enum Kind { Move, MovePath, Scale, Fade, Value, ShakePosition, ShakeRotation }

    Kind mKind;
    Hashtable mArgs;
    float mTime = 1f;
    float mDelayLeft;
    EaseType mEase = EaseType.linear;
    LoopType mLoop = LoopType.none;
    bool mLocal;
    bool mStarted;
    bool mPaused;
    bool mDisposed;
    float mElapsed;
    bool mReverse;

    Vector3 mFrom, mTo, mAmount;
    float mFromF, mToF, mValue;
    Vector3[] mPath;
    UIRect[] mRects;

    /// <summary>A Hashtable from name/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2) hashTable.Add(args[i], args[i + 1]);
        return hashTable;
    }

    /// <summary>Moves to 'x'/'y'/'z' (the axes not given stay), or along 'path'.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Hashtable a = Clean(args);
        Launch(target, a, a.ContainsKey("path") ? Kind.MovePath : Kind.Move);
    }

    /// <summary>Scales to 'scale' or to 'x'/'y'/'z' (the axes not given stay).</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Clean(args), Kind.Scale); }

    /// <summary>Fades the UI widgets and panels of the object and its children to 'alpha' (or 'amount').</summary>
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Clean(args), Kind.Fade); }

    /// <summary>Runs a number from 'from' to 'to', handing it to 'onupdate' every frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Clean(args), Kind.Value); }

    /// <summary>Shakes the position by up to 'amount' (or 'x'/'y'/'z'), less and less, then puts it back.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Clean(args), Kind.ShakePosition); }

    /// <summary>Shakes the rotation by up to 'amount' degrees, less and less, then puts it back.</summary>
    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Clean(Hash("amount", amount, "time", time)), Kind.ShakeRotation);
    }

    /// <summary>Pauses every iTween on the object.</summary>
    public static void Pause(GameObject target)
    {
        foreach (iTween item in target.GetComponents<iTween>()) item.mPaused = true;
    }

    /// <summary>Resumes every iTween on the object.</summary>
    public static void Resume(GameObject target)
    {
        foreach (iTween item in target.GetComponents<iTween>()) item.mPaused = false;
    }

    // Copy with lower-case names; whole numbers become floats.
    static Hashtable Clean(Hashtable args)
    {
        Hashtable a = new Hashtable();
        if (args == null) return a;
        foreach (DictionaryEntry e in args)
        {
            object v = e.Value;
            if (v is int || v is double || v is long) v = Convert.ToSingle(v);
            a[e.Key.ToString().ToLowerInvariant()] = v;
        }
        return a;
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null) return;
        // A running tween of the same kind gives way to the new one (numbers run side by side).
        if (kind != Kind.Value)
        {
            foreach (iTween item in target.GetComponents<iTween>())
            {
                if (item.mDisposed) continue;
                bool same = item.mKind == kind || (IsMove(item.mKind) && IsMove(kind));
                if (same) item.Dispose();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = args;
        tween.mTime = GetFloat(args, "time", 1f);
        tween.mDelayLeft = GetFloat(args, "delay", 0f);
        if (args["easetype"] is EaseType) tween.mEase = (EaseType)args["easetype"];
        if (args["looptype"] is LoopType) tween.mLoop = (LoopType)args["looptype"];
        tween.mLocal = args["islocal"] is bool && (bool)args["islocal"];
    }

    static bool IsMove(Kind k) { return k == Kind.Move || k == Kind.MovePath; }

    static float GetFloat(Hashtable args, string key, float def)
    {
        object v = args[key];
        return v == null ? def : Convert.ToSingle(v);
    }

    void Dispose()
    {
        mDisposed = true;
        Destroy(this);
    }

    void Update()
    {
        // One put on an object other than by the calls above (a placeholder's) has nothing to run.
        if (mDisposed || mPaused || mArgs == null) return;
        float dt = Time.deltaTime;
        if (!mStarted)
        {
            if (mDelayLeft > 0f)
            {
                mDelayLeft -= dt;
                if (mDelayLeft > 0f) return;
                dt = -mDelayLeft;
            }
            mStarted = true;
            TweenStart();
        }
        mElapsed += dt;
        float percentage = mTime > 0f ? mElapsed / mTime : 1f;
        if (percentage < 1f)
        {
            Apply(mReverse ? 1f - percentage : percentage, false);
            CallBack("onupdate");
            return;
        }

        // End of one run.
        Apply(mReverse ? 0f : 1f, true);
        CallBack("onupdate");
        if (mLoop == LoopType.none) Dispose();
        else
        {
            mElapsed = 0f;
            if (mLoop == LoopType.pingPong) mReverse = !mReverse;
        }
        CallBack("oncomplete");
    }

    // Takes the start values when the tween begins (after its delay).
    void TweenStart()
    {
        Transform t = transform;
        switch (mKind)
        {
            case Kind.Move:
                mFrom = mLocal ? t.localPosition : t.position;
                mTo = mFrom;
                if (mArgs.ContainsKey("x")) mTo.x = GetFloat(mArgs, "x", 0f);
                if (mArgs.ContainsKey("y")) mTo.y = GetFloat(mArgs, "y", 0f);
                if (mArgs.ContainsKey("z")) mTo.z = GetFloat(mArgs, "z", 0f);
                if (mArgs.ContainsKey("speed")) mTime = Vector3.Distance(mFrom, mTo) / GetFloat(mArgs, "speed", 1f);
                break;
            case Kind.MovePath:
                List<Vector3> points = new List<Vector3>();
                object p = mArgs["path"];
                if (p is Vector3[]) points.AddRange((Vector3[])p);
                else if (p is Transform[]) foreach (Transform pt in (Transform[])p) points.Add(mLocal ? pt.localPosition : pt.position);
                // movetopath (the default) first travels from where the object is to the path's start.
                if (!(mArgs["movetopath"] is bool) || (bool)mArgs["movetopath"]) points.Insert(0, mLocal ? t.localPosition : t.position);
                if (points.Count == 1) points.Add(points[0]);
                mPath = ControlPoints(points);
                if (mArgs.ContainsKey("speed"))
                {
                    float length = 0f;
                    for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
                    mTime = length / GetFloat(mArgs, "speed", 1f);
                }
                break;
            case Kind.Scale:
                mFrom = t.localScale;
                mTo = mFrom;
                if (mArgs["scale"] is Vector3) mTo = (Vector3)mArgs["scale"];
                else if (mArgs["scale"] is Transform) mTo = ((Transform)mArgs["scale"]).localScale;
                else
                {
                    if (mArgs.ContainsKey("x")) mTo.x = GetFloat(mArgs, "x", 0f);
                    if (mArgs.ContainsKey("y")) mTo.y = GetFloat(mArgs, "y", 0f);
                    if (mArgs.ContainsKey("z")) mTo.z = GetFloat(mArgs, "z", 0f);
                }
                if (mArgs.ContainsKey("speed")) mTime = Vector3.Distance(mFrom, mTo) / GetFloat(mArgs, "speed", 1f);
                break;
            case Kind.Fade:
                bool children = !(mArgs["includechildren"] is bool) || (bool)mArgs["includechildren"];
                mRects = children ? GetComponentsInChildren<UIRect>() : GetComponents<UIRect>();
                mFromF = mRects.Length > 0 ? mRects[0].alpha : 1f;
                mToF = GetFloat(mArgs, mArgs.ContainsKey("alpha") ? "alpha" : "amount", 0f);
                break;
            case Kind.Value:
                mFromF = GetFloat(mArgs, "from", 0f);
                mToF = GetFloat(mArgs, "to", 0f);
                break;
            case Kind.ShakePosition:
                mFrom = mLocal ? t.localPosition : t.position;
                mAmount = Amount();
                break;
            case Kind.ShakeRotation:
                mFrom = t.localEulerAngles;
                mAmount = Amount();
                break;
        }
    }

    Vector3 Amount()
    {
        if (mArgs["amount"] is Vector3) return (Vector3)mArgs["amount"];
        return new Vector3(GetFloat(mArgs, "x", 0f), GetFloat(mArgs, "y", 0f), GetFloat(mArgs, "z", 0f));
    }

    void Apply(float percentage, bool finished)
    {
        float e = Ease(mEase, percentage);
        Transform t = transform;
        switch (mKind)
        {
            case Kind.Move:
                SetPosition(Vector3.LerpUnclamped(mFrom, mTo, e));
                break;
            case Kind.MovePath:
                SetPosition(Interp(mPath, e));
                break;
            case Kind.Scale:
                t.localScale = Vector3.LerpUnclamped(mFrom, mTo, e);
                break;
            case Kind.Fade:
                float alpha = mFromF + (mToF - mFromF) * e;
                foreach (UIRect r in mRects) if (r != null) r.alpha = alpha;
                break;
            case Kind.Value:
                mValue = mFromF + (mToF - mFromF) * e;
                break;
            case Kind.ShakePosition:
                SetPosition(mFrom + Shake(finished ? 0f : 1f - percentage));
                break;
            case Kind.ShakeRotation:
                t.localEulerAngles = mFrom + Shake(finished ? 0f : 1f - percentage);
                break;
        }
    }

    Vector3 Shake(float strength)
    {
        return new Vector3(
            UnityEngine.Random.Range(-mAmount.x, mAmount.x) * strength,
            UnityEngine.Random.Range(-mAmount.y, mAmount.y) * strength,
            UnityEngine.Random.Range(-mAmount.z, mAmount.z) * strength);
    }

    void SetPosition(Vector3 pos)
    {
        if (mLocal) transform.localPosition = pos;
        else transform.position = pos;
    }

    void CallBack(string name)
    {
        object method = mArgs[name];
        if (!(method is string)) return;
        GameObject target = mArgs[name + "target"] as GameObject;
        if (target == null) target = gameObject;
        if (target == null) return;
        object param = (mKind == Kind.Value && name == "onupdate") ? (object)mValue : mArgs[name + "params"];
        target.SendMessage((string)method, param, SendMessageOptions.DontRequireReceiver);
    }

    // Catmull-Rom control points: the path with one extra point before and after it.
    static Vector3[] ControlPoints(List<Vector3> path)
    {
        Vector3[] pts = new Vector3[path.Count + 2];
        for (int i = 0; i < path.Count; i++) pts[i + 1] = path[i];
        pts[0] = pts[1] + (pts[1] - pts[2]);
        pts[pts.Length - 1] = pts[pts.Length - 2] + (pts[pts.Length - 2] - pts[pts.Length - 3]);
        return pts;
    }

    // Point at t (0 to 1) of the Catmull-Rom curve through the path, each section an equal share of t.
    static Vector3 Interp(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        if (currPt < 0) currPt = 0;
        float u = t * numSections - currPt;
        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];
        return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

    static float Ease(EaseType type, float v)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.linear:
                return v;
            case EaseType.easeOutCubic:
                v -= 1f;
                return v * v * v + 1f;
            case EaseType.easeOutSine:
                return Mathf.Sin(v * (Mathf.PI * 0.5f));
            case EaseType.easeInBack:
                return v * v * ((s + 1f) * v - s);
            case EaseType.easeOutBack:
                v -= 1f;
                return v * v * ((s + 1f) * v + s) + 1f;
            case EaseType.easeInElastic:
                if (v <= 0f) return 0f;
                if (v >= 1f) return 1f;
                const float p = 0.3f;
                v -= 1f;
                return -(Mathf.Pow(2f, 10f * v) * Mathf.Sin((v - p / 4f) * (2f * Mathf.PI) / p));
        }
        return v;
    }
}
