// Stand-in for the LeanTween tween library: the static calls start tweens (moves of the local
// position, a path through points, a plain number handed to a callback) that a hidden runner object
// ("~LeanTween", kept across scene loads) advances every frame with the frame time (Time.deltaTime).
// A tween waits its delay, takes its start value, runs for its time and then calls its completion
// callback; cancel drops an object's tweens without calling back, pause/resume hold and go on. A
// tween whose object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static GameObject tweenEmpty;

    static void init()
    {
        if (tweenEmpty != null) return;
        tweens.Clear();
        tweenEmpty = new GameObject("~LeanTween");
        tweenEmpty.AddComponent<LeanTween>();
        DontDestroyOnLoad(tweenEmpty);
    }

    static LTDescr Add(GameObject gameObject, LTDescr.Kind kind, float time)
    {
        init();
        LTDescr d = new LTDescr();
        d.kind = kind;
        d.target = gameObject;
        d.trans = gameObject.transform;
        d.time = time;
        tweens.Add(d);
        return d;
    }

    /// <summary>Runs a number from 'from' to 'to' over 'time', handing it to the callback every frame.</summary>
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        LTDescr d = Add(gameObject, LTDescr.Kind.Value, time);
        d.onUpdateFloat = callOnUpdate;
        d.from = new Vector3(from, 0f, 0f);
        d.to = new Vector3(to, 0f, 0f);
        return d;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, LTDescr.Kind.MoveLocal, time);
        d.to = to;
        return d;
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        LTDescr d = Add(gameObject, LTDescr.Kind.MoveLocalX, time);
        d.to = new Vector3(to, 0f, 0f);
        return d;
    }

    /// <summary>Moves the local position through the points, each step between two points taking an
    /// equal share of the time.</summary>
    public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] to, float time)
    {
        LTDescr d = Add(gameObject, LTDescr.Kind.MoveSplineLocal, time);
        d.path = (Vector3[])to.Clone();
        return d;
    }

    /// <summary>Drops the object's tweens without calling their completion callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == gameObject)
            {
                d.removed = true;
                tweens.Remove(d);
            }
        }
    }

    public static void pause(GameObject gameObject)
    {
        foreach (LTDescr d in tweens) if (d.target == gameObject) d.paused = true;
    }

    public static void resume(GameObject gameObject)
    {
        foreach (LTDescr d in tweens) if (d.target == gameObject) d.paused = false;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.removed) continue;
            if (d.target == null)
            {
                d.removed = true;
                tweens.Remove(d);
                continue;
            }
            if (d.paused) continue;
            float step = dt;
            if (d.delay > 0f)
            {
                d.delay -= step;
                if (d.delay > 0f) continue;
                step = -d.delay;
                d.delay = 0f;
            }
            if (!d.hasStarted)
            {
                d.hasStarted = true;
                if (d.kind == LTDescr.Kind.MoveLocal) d.from = d.trans.localPosition;
                else if (d.kind == LTDescr.Kind.MoveLocalX) d.from = new Vector3(d.trans.localPosition.x, 0f, 0f);
            }
            d.passed += step;
            float ratio = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : 1f;
            Apply(d, ratio);
            if (ratio < 1f) continue;

            d.removed = true;
            tweens.Remove(d);
            if (d.onComplete != null) d.onComplete();
            if (d.onCompleteObject != null) d.onCompleteObject(d.onCompleteParam);
        }
    }

    static void Apply(LTDescr d, float ratio)
    {
        Transform t = d.trans;
        switch (d.kind)
        {
            case LTDescr.Kind.Value:
                d.onUpdateFloat?.Invoke(Mathf.Lerp(d.from.x, d.to.x, ratio));
                break;
            case LTDescr.Kind.MoveLocal:
                t.localPosition = Vector3.Lerp(d.from, d.to, ratio);
                break;
            case LTDescr.Kind.MoveLocalX:
                Vector3 p = t.localPosition;
                p.x = Mathf.Lerp(d.from.x, d.to.x, ratio);
                t.localPosition = p;
                break;
            case LTDescr.Kind.MoveSplineLocal:
                t.localPosition = PathPoint(d.path, ratio);
                if (d.orientToPath && ratio < 1f)
                {
                    Vector3 ahead = PathPoint(d.path, Mathf.Min(1f, ratio + 0.001f));
                    if ((ahead - t.localPosition).sqrMagnitude > 0f)
                        t.LookAt(t.parent != null ? t.parent.TransformPoint(ahead) : ahead);
                }
                break;
        }
    }

    static Vector3 PathPoint(Vector3[] path, float ratio)
    {
        if (path == null || path.Length == 0) return Vector3.zero;
        if (path.Length == 1) return path[0];
        float f = ratio * (path.Length - 1);
        int i = Mathf.Min(Mathf.FloorToInt(f), path.Length - 2);
        return Vector3.Lerp(path[i], path[i + 1], f - i);
    }
}
