// Stand-in for the NGUI UI toolkit's UIAtlas: a sprite sheet that sprites name their images in. Art
// is not part of this build, so it holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
