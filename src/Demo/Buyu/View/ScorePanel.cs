/*
 * Shows a score popup for each owner where a fish was caught. The static GetOne reuses or creates
 * one panel per ownerId, kept in a static dictionary. It places the panel and bounce-scales it
 * from double size down to normal. It flashes the effect object on and off, then plays a sound.
 * SetScore fills the number, item icon and fish name, and picks a wheel style from the owner's
 * cannon skin or the level. It then restarts killself, which moves the panel off to the side after
 * about 4.3 seconds. ClearAll destroys every panel and empties the dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Buyu.View
{
    public class ScorePanel : MonoBehaviour
    {
        #region View Object
            public UISprite bgSprite;
            public UILabel labelNum;
            public UISprite spriteItemIcon;
            public UILabel labelFishName;
            public GameObject Fx;
			public GameObject daZhuanPan;
			public GameObject xiaoZhuanPan;
			public GameObject specialZhuanPan;
        #endregion

        #region Data

            bool isSelf;
            long score = 1000;
            /// <summary>
            /// Set only by GetOne when the panel is created; HaveZhuanPanByID uses it to look up
            /// the owner's cannon.
            /// </summary>
            uint ownerId = 0;
            string fishName;
			public int lv = 0;
			int itemId = 0;
            bool onGoing;
            Coroutine hideRoutine;

            float currentScale = 0.1f;
            float maxScale = 1.5f;
            bool movingBig = true;
        #endregion
            
        #region Life Method
            // Use this for initialization
            void Start () {
                // A panel created by GetOne has its fields set directly, and this first SetScore
                // call turns them into visible widgets.
                SetScore(score, fishName, lv, itemId);
            }
            
            // Update is called once per frame
            void Update () {
                
            }
            
            public void SetScore(long score, string fishName, int level = 0, int itemId = 0)
            {
                // While a panel is still up with an item, before killself clears onGoing, later
                // results are dropped entirely, including the timer restart below; score-only
                // results can be replaced at any time.
                if (onGoing && this.itemId != 0)
                {
                    return;
                }
                this.itemId = itemId;
                this.score = score;
                onGoing = true;
                // A zero score hides the number label, and a zero itemId hides the icon; otherwise
                // the icon's sprite name is the item id itself.
                if (score == 0)
                {
                    labelNum.gameObject.SetActive (false);
                } else {
                    labelNum.gameObject.SetActive (true);
                    labelNum.text = score.ToString();
                }
                
                if (itemId == 0)
                {
                    spriteItemIcon.gameObject.SetActive (false);
                } 
                else 
                {
                    spriteItemIcon.gameObject.SetActive (true);
                    spriteItemIcon.spriteName = itemId.ToString();
                }
                labelFishName.text = fishName;

				// All three wheels are hidden first so that only the one picked below shows; a
				// level other than 0 or 1 without the special skin shows none and keeps the
				// previous font and icon sizes.
				daZhuanPan.SetActive(false);
				xiaoZhuanPan.SetActive(false);
				specialZhuanPan.SetActive (false);
				//根据炮塔id显示转盘
				if(HaveZhuanPanByID ())
				{
					specialZhuanPan.SetActive(true);
					specialZhuanPan.GetComponent<UISprite>().spriteName = "zpct_"+ Pao.GetUserPao(ownerId).GetSkinId();
					specialZhuanPan.transform.Find("ZP").GetComponent<UISprite>().spriteName = "zp_"+Pao.GetUserPao(ownerId).GetSkinId();
					labelNum.fontSize = 28;
					spriteItemIcon.width = 200;
					spriteItemIcon.height = 200;
				}
				else if(level == 0)
				{
					xiaoZhuanPan.SetActive (true);
					labelNum.fontSize = 22;
					spriteItemIcon.width = 160;
					spriteItemIcon.height = 160;
				}else if(level == 1)
				{
					daZhuanPan.SetActive (true);
					labelNum.fontSize = 28;
					spriteItemIcon.width = 200;
					spriteItemIcon.height = 200;
				}
                // Every accepted call restarts the timer, so the panel stays up for the newest
                // result.
                if (hideRoutine != null)
                {
                    StopCoroutine(hideRoutine);
                }
                hideRoutine = StartCoroutine(killself());
            }

			/// <summary>
			/// Returns true only when the owner's cannon lookup passes the test and its skin id is
			/// 90 or 91; SetScore then shows the special wheel, with sprite names built from that
			/// skin id.
			/// </summary>
			public bool HaveZhuanPanByID()//有特殊转盘
			{
				bool getIt = false;
				if(Pao.GetUserPao(ownerId))
				{
					if(Pao.GetUserPao(ownerId).GetSkinId() == 90 || Pao.GetUserPao(ownerId).GetSkinId() == 91
					   )
					{
						getIt = true;
					}
					else
					{
						getIt = false;
					}
				}
				return getIt;
			}
            
            /// <summary>
            /// Moves the panel far off to x = 10000 instead of deactivating it, 4.3 seconds after
            /// the latest accepted SetScore, then clears onGoing so new item results are accepted
            /// again.
            /// </summary>
            IEnumerator killself()
            {
                yield return new WaitForSeconds(4);
                movingBig = false;
                yield return new WaitForSeconds(0.3f);
                transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
                onGoing = false;
                movingBig = true;
            }

        #endregion

        #region Static
            /// <summary>
            /// 每个userId对应自己的 scorePanel看再说；
            /// </summary>
            static Dictionary<uint, GameObject> panels = new Dictionary<uint, GameObject>();


            //这个function也太长了...应该是不属于Window 的；
            public static void GetOne(uint ownerId, Vector3 pos, long score, string fishName, int level, int itemId = 0)
            {
                // Nothing is shown when there is neither an item nor a score.
                if (itemId == 0 && score == 0)
                {
                    return;
                }
                ScorePanel panel = null;

                // An existing panel is refilled through SetScore, which may ignore the call; a new
                // one only gets its fields here and fills its widgets in its own Start.
                if(panels.ContainsKey(ownerId))
                {
                    panel = panels[ownerId].GetComponent<ScorePanel>();
                    panel.SetScore(score, fishName, level, itemId);
                } else 
                {
                    GameObject obj = ResManager.getOne().Load(ResKey.Buyu_Common_ScorePanel, string.Empty) as GameObject;
                    GameObject panelGO = MonoBehaviour.Instantiate(obj) as GameObject;
                    panelGO.transform.parent = GOManager.getOne().Get("3DGameObject/Water", string.Empty, true).transform;
                    panelGO.transform.localEulerAngles = Vector3.zero;
                    panel = panelGO.GetComponent<ScorePanel>();
                    panel.score = score;
					panel.lv = level;
                    panel.fishName = fishName;
					panel.itemId = itemId;
                    panel.ownerId = ownerId;
                    panels[ownerId] = panelGO;
                }
                // Position, scale tween and effects run on both paths, even when SetScore ignored
                // the new values; the panel starts at twice its size and bounces down to normal
                // over 0.8.
                panels[ownerId].transform.localPosition = pos;
                panels[ownerId].transform.localScale = Vector3.one * 2;
                TweenUtil.TweenScale(panels[ownerId], Vector3.one * 2, Vector3.one, 0.8f, 0, UITweener.Style.Once, UITweener.Method.BounceIn);
                panels[ownerId].GetComponent<ScorePanel> ().isSelf = true;

                // Both delayed tasks look the panel up by ownerId when they run, turning the
                // effect on after 0.2 and off after 1.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=>
                {
                    panels[ownerId].GetComponent<ScorePanel>().Fx.SetActive(true);
                    return;
                }), 0.2f);

                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=>
                {
                    panels[ownerId].GetComponent<ScorePanel>().Fx.SetActive(false);
                    return;
                }), 1f);

                // The player's own catches play the sound at any level; other players' catches
                // play it only at level 1.
                if (ownerId == UserInfo.Role.Id) //自身有特殊音效
                {
                    SoundCommon.PlayBingo(level);
                }
				else if (level == 1)//峰龙一个人的特殊音效
				{
					SoundCommon.PlayBingo(level);
				}
            }
            
            /// <summary>
            /// 清理所有得分面板
            /// </summary>
            public static void ClearAll()
            {
                // Destroys every cached panel and empties the dictionary, so the next GetOne for
                // any owner creates a fresh panel.
                foreach(var panel in panels.Values)
                {
                    Destroy(panel);
                }
                panels.Clear();
            }
        #endregion
    }
}
