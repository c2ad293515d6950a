// Stand-in for the NGUI UI toolkit's UIPanel: the group of widgets drawn together, with its draw
// depth, sorting order and alpha. Nothing is drawn; the values are kept.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] int mDepth = 0;
    [SerializeField] int mSortingOrder = 0;
    [SerializeField] float mAlpha = 1f;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
