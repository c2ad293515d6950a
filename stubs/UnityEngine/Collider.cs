// Stand-in for the Unity engine: Collider and BoxCollider, as plain data (no physics here).
// The UI toolkit's stand-in may read `enabled` and `center` to decide what a press hits.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
    }
}
