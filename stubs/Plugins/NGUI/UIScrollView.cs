// Stand-in for the NGUI UI toolkit's UIScrollView: a draggable list area. There is no dragging here
// (the console only clicks), so onStartMove is kept for a drag that never begins.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    /// <summary>Called when the view starts moving.</summary>
    public OnDragNotification onStartMove;
}
