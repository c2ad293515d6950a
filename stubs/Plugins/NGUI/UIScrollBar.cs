// Stand-in for the NGUI UI toolkit's UIScrollBar: the scroll position of a list, 0 to 1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue = 0f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
