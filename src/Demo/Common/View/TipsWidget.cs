using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// A small tip bubble (text with an optional arrow) at a position of the UI root. Hover tips
    /// open and cancel it themselves; tips the server pushes (CMD_TIPS_SHOW) wait in a list until
    /// the hall or a game shows and calls checkTipsPositions. A tip closes itself after the time
    /// its speed names unless cancelled first.
    /// </summary>
    public class TipsWidget : MonoBehaviour
    {
        /// <summary>
        /// Seconds a tip stays up.
        /// </summary>
        public enum speed
        {
            slow = 8,
            normal = 5,
            fast = 3
        }

        public GameObject labelContent;
        public GameObject arrow;

        private static List<TipsPosition> waitingTips = new List<TipsPosition>();

        public static TipsWidget Show(Vector3 position, string content, speed speedTmp = speed.normal, bool showArrow = true)
        {
            UnityEngine.Object prefab = ResManager.getOne().Load(ResKey.Common_Widget_TipsWidget, "");
            GameObject instance = GameObject.Instantiate(prefab as GameObject);
            instance.transform.parent = GOManager.getOne().Get(Define.UIROOT_PATH, "", true).transform;
            instance.transform.localPosition = position;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            TipsWidget tips = instance.GetComponent<TipsWidget>();
            if (tips == null)
            {
                tips = instance.AddComponent<TipsWidget>();
            }
            if (tips.labelContent != null)
            {
                tips.labelContent.GetComponent<UILabel>().text = content;
            }
            if (tips.arrow != null)
            {
                tips.arrow.SetActive(showArrow);
            }
            tips.Invoke("Close", (float)(int)speedTmp);
            return tips;
        }

        void Close()
        {
            OnCancel(null);
        }

        public void OnCancel(GameObject go)
        {
            CancelInvoke("Close");
            GameObject.Destroy(gameObject);
        }

        /// <summary>
        /// Keeps a pushed tip and shows it at once when its place is on screen.
        /// </summary>
        public static void setTipsPositions(TipsPosition tips)
        {
            waitingTips.Add(tips);
            checkTipsPositions();
        }

        /// <summary>
        /// Shows the waiting tips meant for where the player is now (scene 0 in the hall, 1 in a
        /// game); each is shown once.
        /// </summary>
        public static void checkTipsPositions()
        {
            if (GOManager.getOne().Get(Define.UIROOT_PATH, "", true) == null)
            {
                return;
            }
            int scene = SceneManager.GetCurrentScene() == Define.UNITY_SCENE_MAIN ? 0 : 1;
            for (int i = 0; i < waitingTips.Count; )
            {
                TipsPosition tip = waitingTips[i];
                if (tip.scene == scene)
                {
                    waitingTips.RemoveAt(i);
                    Show(new Vector3(tip.x, tip.y, 0), tip.content, speed.normal, tip.showArrow == 1);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
