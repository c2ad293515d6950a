// Stand-in for the NGUI UI toolkit's UIRect: the common base of widgets and panels, the thing an
// alpha tween fades.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
