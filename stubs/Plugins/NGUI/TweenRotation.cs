// Stand-in for the NGUI UI toolkit's TweenRotation: turns the object from the Euler angles 'from' to
// 'to' (each angle goes the way between the two numbers, so 0 to 360 is a full turn).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localEulerAngles = new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor));
    }

    protected override void SetStartToCurrentValue() { from = transform.localEulerAngles; }

    protected override void SetEndToCurrentValue() { to = transform.localEulerAngles; }
}
