// Stand-in for the NGUI UI toolkit's TweenPosition: moves the object's local position from 'from'
// to 'to'.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    protected override void SetStartToCurrentValue() { from = value; }

    protected override void SetEndToCurrentValue() { to = value; }
}
