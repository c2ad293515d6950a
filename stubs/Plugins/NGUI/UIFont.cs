// Stand-in for the NGUI UI toolkit's UIFont: a bitmap font that labels draw with. Art is not part
// of this build, so it holds nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
