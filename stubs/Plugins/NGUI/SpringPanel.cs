// Stand-in for the NGUI UI toolkit's SpringPanel: springs a scroll view's object to a target local
// position. While enabled it moves the transform part of the way each frame (faster with a higher
// strength); once there it snaps to the target, switches itself off and calls onFinished.
// It starts idle, as the scenes hold it, until Begin or enabled = true starts it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Awake()
    {
        enabled = false;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.LerpUnclamped(before, target, SpringLerp(strength, Time.deltaTime));
        if ((target - after).sqrMagnitude < 0.25f)
        {
            after = target;
            enabled = false;
            transform.localPosition = after;
            if (onFinished != null) onFinished();
            return;
        }
        transform.localPosition = after;
    }

    /// <summary>Share of the remaining way covered in deltaTime: 1 - (1 - strength/1000)^ms.</summary>
    static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = Mathf.Clamp01(0.001f * strength);
        return 1f - Mathf.Pow(1f - step, ms);
    }

    /// <summary>Starts (or retargets) the spring on the object.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
