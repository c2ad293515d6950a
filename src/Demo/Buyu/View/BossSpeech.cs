/*
 * Shows one line from Speeches in a bubble above the boss for ShowTime seconds, then destroys the
 * bubble and runs the caller's callback. Only one bubble exists at a time, held in the static
 * instance. SetBoss stores the boss transform used to place the bubble. Show reuses or creates the
 * bubble and restarts its hide timer.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Speech bubble of the mechanical boss: shown above the boss, gone after ShowTime seconds,
    /// then the callback runs. Line index is in Speeches.
    /// </summary>
    public class BossSpeech : MonoBehaviour
    {
        public UILabel labelSpeech;

        public const float ShowTime = 3f;
        public static readonly Vector3 Offset = new Vector3(0, 200, 0);

        /// <summary>
        /// Show indexes this array; an index outside it makes Show do nothing, so the callback
        /// never runs.
        /// </summary>
        public static readonly string[] Speeches = new string[]
        {
            "渺小的人类，准备迎接深渊的怒火吧！",
            "你们的炮弹就像挠痒痒！",
            "我的小怪们，给我上！",
            "有点意思，再来！",
            "不可能……我的装甲！",
            "我还会回来的……",
            "时间不多了，快逃吧！",
        };

        private static Transform boss = null;
        private static GameObject instance = null;
        private EventDelegate.Callback onFinish;

        public static void SetBoss(Transform bossTransform)
        {
            boss = bossTransform;
        }

        public static void Show(int index, EventDelegate.Callback callback)
        {
            if (index < 0 || index >= Speeches.Length)
            {
                return;
            }
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_BossSpeechPanel) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "BossSpeech";
            }
            if (boss != null)
            {
                // Placed in the boss's local space, offset upward: a boss at (100, -50, 0) gives
                // (100, 150, 0). With no boss set, the bubble keeps its current position.
                instance.transform.localPosition = boss.localPosition + Offset;
            }
            BossSpeech speech = instance.GetComponent<BossSpeech>();
            speech.labelSpeech.text = Speeches[index];
            // A second Show before Hide replaces the stored callback, so only the latest one runs.
            // CancelInvoke restarts the full ShowTime.
            speech.onFinish = callback;
            speech.CancelInvoke("Hide");
            speech.Invoke("Hide", ShowTime);
        }

        void Hide()
        {
            EventDelegate.Callback done = onFinish;
            // Clearing instance before the callback lets the callback call Show again and get a
            // fresh bubble instead of the one being destroyed.
            instance = null;
            Destroy(gameObject);
            if (done != null)
            {
                done();
            }
        }
    }
}
