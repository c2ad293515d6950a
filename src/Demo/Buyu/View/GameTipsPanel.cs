/*
 * Shows and auto-hides in-game hint objects selected by an integer tip code, and shows a keyboard
 * hint until the player opts out. Start records the panel in the static instance that GetOne reads
 * and loads per-role guide counters. Two seconds later it opens the bonus-fish and next-multiple
 * details. Show forwards to LateShow on a global coroutine host; LateShow filters by game type,
 * maps the code to one of the panel's objects, activates it and schedules autoHide on the panel.
 * LateShow shows nothing while GetOne returns null, that is, before Start has set instance.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;

namespace Demo.Buyu.View {
	public class GameTipsPanel : MonoBehaviour {

        public GameObject yourPlace;
        public GameObject guideSuoDing;
        public GameObject waitSuoDing;
        public GameObject BingDongTips;

        public GameObject jiesuopao;
        public GameObject choujiang;
        public GameObject huanpao;
        public GameObject yueka;
        public GameObject dantou;

        public GameObject Keyboard;
        public GameObject KeyboardButtonClose;
        public GameObject KeyboardCheckbox;
        public GameObject KeyboardCheckboxDuiHao;

        public GameObject daoDanTips;
        public GameObject empty;
        
        public static long lastPlayTime = 0;
        /// <summary>
        /// Seconds a tip stays visible when Show is called without AutoCloseTime.
        /// </summary>
        private const float AutoCloseTimeDefault = 3.0f;

        
        /// <summary>
        /// Loaded per role in Start from LocalStorage; nothing in this class writes these counters
        /// back.
        /// </summary>
        public static int _GuideSuoDing_Times_;
        public static int _GuideBingDong_Times_;
        public static int _GuideUnlockPao_Times_;
        void Start()
        {
            _GuideSuoDing_Times_ = Demo.Lib.LocalStorage.GetInt(UserInfo.Role.Id+"_GuideSuoDing_Times_");
            _GuideBingDong_Times_ = Demo.Lib.LocalStorage.GetInt(UserInfo.Role.Id + "_GuideBingDong_Times_");
           _GuideUnlockPao_Times_ = Demo.Lib.LocalStorage.GetInt(UserInfo.Role.Id + "_GuideUnlockPao_Times_");
            
            // Must be set before any tip can reach the panel, because GetOne reads it.
            instance = this.gameObject;
            // Invoke by name calls the public method on this component two seconds later.
            Invoke("JiangJinYuAndNextPaoBeishu", 2);

            Demo.Common.View.TipsWidget.checkTipsPositions();

            // During the newbie guide the keyboard hint is skipped entirely.
            if (NewbieGuide.GetNewbieState())
            {
                return;
            }

            // The keyboard hint appears while the per-role flag is missing or 0.
            // OnChangeKeyboardCheckbox stores 1, which stops the hint on later runs.
            if (!Demo.Lib.LocalStorage.HasKey("KeyboardTiped"+ Demo.Common.Model.UserInfo.Role.Id)
                || Demo.Lib.LocalStorage.GetInt("KeyboardTiped"+ Demo.Common.Model.UserInfo.Role.Id) == 0)
            {
                Keyboard.SetActive(true);

                UIEventListener.Get(KeyboardButtonClose).onClick = OnCloseKeyboardTips;
                // The checkbox handler is appended with +=, while the close handler replaces any
                // existing handler.
                UIEventListener.Get(KeyboardCheckbox).onClick += OnChangeKeyboardCheckbox;
            }
        }

        /// <summary>
        /// Shows tip 2 for three seconds, but only when the item map has an entry with key 96 whose
        /// Count is above zero.
        /// </summary>
        public static void Show2ifHave()
        {
            if (UserItems.itemMap.ContainsKey(96))
            {
                if(UserItems.itemMap[96].Count > 0)
                {
                    Show(2, 3);
                }
            }
        }

        /// <summary>
        /// site selects which of the four children, site0 to site3, stays visible. The others are
        /// hidden first so that only one marker shows, and the BingDong tip is then shown through
        /// the normal Show path for three seconds.
        /// </summary>
        public static void ShowBingDong(int site)
        {
            if (GetOne().BingDongTips != null)
            {
                GetOne().BingDongTips.transform.Find("site" + 0).gameObject.SetActive(false);
                GetOne().BingDongTips.transform.Find("site" + 1).gameObject.SetActive(false);
                GetOne().BingDongTips.transform.Find("site" + 2).gameObject.SetActive(false);
                GetOne().BingDongTips.transform.Find("site" + 3).gameObject.SetActive(false);

                GameObject child = GetOne().BingDongTips.transform.Find("site" + site).gameObject;

                if (child != null)
                {
                    child.SetActive(true);
                }
               
                Show(4, 3);
            }
        }

        public void JiangJinYuAndNextPaoBeishu()
        {
            if(NextBeishuPanel.GetOne() != null)
            {
                NextBeishuPanel.GetOne().OpenDetail();
            }
            if (JiangJinYuButton.GetOne() != null)
            {
                JiangJinYuButton.GetOne().OpenDetail();
            }
        }

        public static GameObject instance = null;
        public static GameTipsPanel GetOne()
        {
            if(instance == null)
            {
                return null;
            }
            return instance.GetComponent<GameTipsPanel>();
        }

        /// <summary>
        /// Nothing is shown during the newbie guide. The work runs on the global coroutine host
        /// rather than on this panel, and LateShow looks up the panel only after any wait.
        /// </summary>
        public static void Show(int tips, float AutoCloseTime = AutoCloseTimeDefault, bool isShow = true)
        {
            if (NewbieGuide.GetNewbieState())
            {
                return;
            }

            Demo.Lib.GOManager.GetGlobalMono().StartCoroutine(LateShow(tips, AutoCloseTime, isShow));

        }

        public static IEnumerator LateShow(int tips, float AutoCloseTime = AutoCloseTimeDefault, bool isShow = true)
        {
            // Outside the JingDian game type, only codes 3 and 9 get through.
            if (Demo.Common.Model.Game.GetOne().isPlayingJingDianType() == false &&
                tips != 3 && tips != 9)
            {
                yield break;
            }

            // If the gift window is open, the tip is delayed by one second; this is checked only
            // once.
            if (Demo.Common.View.Window_OpenGift.isShowing() == true)
            {
                yield return new WaitForSeconds(1);
            }

            if (GetOne() != null)
            {
                GameObject go = null;
                // Code 5 maps to no object, so nothing happens, and any unlisted code uses the
                // empty object. Code 10 also plays the DanTou panel's first-time effect before its
                // tip is shown.
                switch (tips)
                {
                    case 1:
                        go = GetOne().yourPlace;
                        break;
                    case 2:
                        go = GetOne().guideSuoDing;
                        break;
                    case 3:
                        go = GetOne().waitSuoDing;
                        break;
                    case 4:
                        go = GetOne().BingDongTips;
                        break;
                    case 5:
                        go=null;
                        break;
                    case 6:
                        go = GetOne().choujiang;
                        break;
                    case 7:
                        go = GetOne().huanpao;
                        break;
                    case 8:
                        go = GetOne().yueka;
                        break;
                    case 9:
                        go = GetOne().dantou;
                        break;
                    case 10:
                        go = GetOne().daoDanTips;
                        Demo.Common.View.DanTouPanel.GetOne().ShowFirstTimeFx();
                        break;
                    default:
                        go = GetOne().empty;
                        break;
                }
                if (go != null)
                {
                    // When isShow is false, the tip is hidden at once and no timer starts.
                    if (isShow)
                    {
                        go.SetActive(true);
                        // Each show starts its own timer and earlier timers are not stopped. If a
                        // tip is shown again within its display time, the first timer to expire
                        // hides it.
                        GetOne().StartCoroutine(GetOne().autoHide(go, AutoCloseTime));
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
            }
        }
        IEnumerator autoHide(GameObject go, float time)
        {
            yield return new WaitForSeconds(time);
            Hide(go);
            
        }

        private static void PlayGuideSound(int soundIndex = 0)
        {
        }


        public static void Hide(GameObject go)
        {
            go.SetActive(false);
        }

        void OnCloseKeyboardTips(GameObject button)
        {
            Keyboard.SetActive(false);
        }
        /// <summary>
        /// Flips the stored flag between 0 and 1. The DuiHao object is shown when the stored value
        /// becomes 0 and hidden when it becomes 1.
        /// </summary>
        void OnChangeKeyboardCheckbox(GameObject button)
        {
            if(!Demo.Lib.LocalStorage.HasKey("KeyboardTiped"+ Demo.Common.Model.UserInfo.Role.Id)
                || Demo.Lib.LocalStorage.GetInt("KeyboardTiped"+ Demo.Common.Model.UserInfo.Role.Id) == 0)
            {
                Demo.Lib.LocalStorage.SetInt("KeyboardTiped"+ Demo.Common.Model.UserInfo.Role.Id, 1);
                KeyboardCheckboxDuiHao.SetActive(false);
            }
            else
            {
                Demo.Lib.LocalStorage.SetInt("KeyboardTiped"+ Demo.Common.Model.UserInfo.Role.Id, 0);
                KeyboardCheckboxDuiHao.SetActive(true);
            }

        }
    }
}
