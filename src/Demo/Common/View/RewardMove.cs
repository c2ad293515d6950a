using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// 奖励飞走的动画: 复制一份 go, 在原处停 delay 秒, 再用 time 秒飞到 toPos (go 父节点下的坐标),
    /// 同时从 fromScale 缩放到 toScale; isJump 时沿抛物线飞. 到达后复制品消失, 调用 callback.
    /// depth 不是 -999 时设为复制品面板的深度. 复制品挂在 UI 根下飞, 原面板随后隐藏也不停
    /// (PaTa AwardPanel.onGet/onBiBei 0.1 秒后隐藏自己).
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
        /// 出发 t 秒后 (0..1 的进度) 所在的位置.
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
