// Stand-in for the LeanTween tween library's LeanTweenType: the easing curves (linear is all the
// code uses).
public enum LeanTweenType
{
    linear,
}
