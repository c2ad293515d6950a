using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// A reward flying off: copies go, keeps it in place for delay seconds, then flies it in time
    /// seconds to toPos (a position under go's parent), scaling from fromScale to toScale; along an
    /// arc when isJump. On arrival the copy is removed and callback is called. A depth other than
    /// -999 becomes the copy's panel depth. The copy flies under the UI root, so it keeps going
    /// when the source panel hides (PaTa AwardPanel.onGet/onBiBei hide it after 0.1 seconds).
    /// </summary>
    public class RewardMove : MonoBehaviour
    {
        public const float JumpHeight = 200f;

        private Vector3 fromPos;
        private Vector3 toPos;
        private float time;
        private float delay;
        private float fromScale;
        private float toScale;
        private bool isJump;
        private float passed;
        private EventDelegate.Callback callback;

        public static void Show(GameObject go, Vector3 toPos, float time = 1f, float delay = 0f,
            EventDelegate.Callback callback = null, bool isJump = true, float fromScale = 1f, float toScale = 1f, int depth = -999)
        {
            GameObject clone = Object.Instantiate(go) as GameObject;
            clone.transform.parent = go.transform.parent;
            clone.transform.localPosition = go.transform.localPosition;
            clone.transform.localEulerAngles = go.transform.localEulerAngles;
            clone.transform.localScale = Vector3.one * fromScale;
            clone.name = go.name + "_move";
            Transform root = go.transform.root;
            toPos = root.InverseTransformPoint(go.transform.parent.TransformPoint(toPos));
            clone.transform.parent = root;
            clone.SetActive(true);
            if (depth != -999 && clone.GetComponent<UIPanel>() != null)
            {
                clone.GetComponent<UIPanel>().depth = depth;
            }

            RewardMove move = clone.AddComponent<RewardMove>();
            move.fromPos = clone.transform.localPosition;
            move.toPos = toPos;
            move.time = Mathf.Max(time, 0.01f);
            move.delay = delay;
            move.fromScale = fromScale;
            move.toScale = toScale;
            move.isJump = isJump;
            move.callback = callback;
            move.passed = 0f;
        }

        /// <summary>
        /// The position at progress t (0..1) after setting off.
        /// </summary>
        public Vector3 GetPosition(float progress)
        {
            Vector3 pos = fromPos + (toPos - fromPos) * progress;
            if (isJump)
            {
                pos.y += JumpHeight * 4f * progress * (1f - progress);
            }
            return pos;
        }

        void Update()
        {
            passed += Time.deltaTime;
            if (passed < delay)
            {
                return;
            }
            float progress = Mathf.Clamp01((passed - delay) / time);
            transform.localPosition = GetPosition(progress);
            transform.localScale = Vector3.one * (fromScale + (toScale - fromScale) * progress);
            if (progress >= 1f)
            {
                EventDelegate.Callback done = callback;
                callback = null;
                Destroy(gameObject);
                if (done != null)
                {
                    done();
                }
            }
        }
    }
}
