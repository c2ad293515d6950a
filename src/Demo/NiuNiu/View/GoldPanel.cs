/*
 * Animates the coin sprites of a round's settlement. createSomeGold spawns one to eight coins that
 * fly from one of three start points to random spots inside one of four table areas. Each coin is
 * recorded per area in siteGoldList. The GoldDonghua2 to 5 steps read SelfResultData in turn.
 * Banker-won areas get coins flown in and then swept to the banker. Player-won areas get coins
 * flown out from the banker and then sent to the players. Each swept coin is destroyed at the end
 * of its flight. jieSuanWan collects the id of every resolved entry so that other code can tell
 * when all four areas are settled. Clear removes every tracked coin between rounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
using Demo.Lib;

namespace Demo.NiuNiu.View
{

    public class GoldPanel : MonoBehaviour
    {
        public GameObject goldPrefab;
        public List<SelfBetResult> SelfResultData = new List<SelfBetResult>();
        //玩家赢的金币，飞到哪个座位的ID
        private Dictionary<int, List<GameObject>> siteGoldList = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// A rectangle in this panel's local coordinates. BetPosList holds four of them, indexed by
        /// area 0 to 3, which is betUserId minus 2.
        /// </summary>
        private struct posInfo
        {
            public int minx, miny, maxx, maxy;

            public posInfo(int minx, int miny, int maxx, int maxy)
            {
                this.minx = minx;
                this.miny = miny;
                this.maxx = maxx;
                this.maxy = maxy;
            }
        }

        //金币落点
        private List<posInfo> BetPosList = new List<posInfo> { new posInfo(-718, 45, -470, 190), new posInfo(-328, 45, -76, 190), new posInfo(62, 45, 314, 190), new posInfo(456, 45, 704, 190) };
        /// <summary>
        /// Gains one betUserId per resolved win or loss entry in GoldDonghua3 and GoldDonghua5.
        /// Callers compare its count against 4 to detect that every area is settled.
        /// </summary>
        public List<int> jieSuanWan = new List<int>();

        //按金额创建几个金币，1万以内创建1个，1000万以上8个
        public void createSomeCM(int startPos, int endPos, long num)
        {
            // Only forwards to createSomeGold.
            createSomeGold(startPos, endPos, num);
        }
        /// <summary>
        /// The coin count grows with the amount. Under 10000 gives 1 coin, under 50000 gives 2,
        /// under 100000 gives 3, under 500000 gives 4, under 1000000 gives 5, under 5000000 gives
        /// 6, under 10000000 gives 7, and anything else gives 8. For example, 75000 spawns 3 coins.
        /// </summary>
        public void createSomeGold(int startPos, int endPos, long num)
        {
            if (num < 10000)
            {
                createGold(startPos, endPos);
            }
            else if (num < 50000)
            {
                for (int i = 0; i < 2; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 100000)
            {
                for (int i = 0; i < 3; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 500000)
            {
                for (int i = 0; i < 4; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 1000000)
            {
                for (int i = 0; i < 5; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 5000000)
            {
                for (int i = 0; i < 6; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 10000000)
            {
                for (int i = 0; i < 7; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    createGold(startPos, endPos);
                }
            }
        }

        /// <summary>
        /// Start point 1 has no delay and a 0.3 s flight. Point 2 waits 0 to 0.3 s and flies for 1
        /// s. Any other value uses the third point with a 0 to 1 s delay and 0.3 s.
        /// </summary>
        private void createCM(int sPos, int endPos, string spriteName)
        {
            Vector3 pos;
            float delaytime = 0;
            float tweenTime = 0.3f;
            if (sPos == 1)
            {
                pos = new Vector3(-750, -445);
            }
            else if (sPos == 2)
            {
                pos = new Vector3(-530, 460);
                delaytime = UnityEngine.Random.Range(0f, 0.3f);
                tweenTime = 1f;
            }
            else
            {
                pos = new Vector3(840, -445);
                delaytime = UnityEngine.Random.Range(0f, 1f);
            }
            // Unity's integer Random.Range excludes the maximum, so a coin lands at least one unit
            // inside the right and top edges.
            int px = UnityEngine.Random.Range(BetPosList[endPos].minx, BetPosList[endPos].maxx);
            int py = UnityEngine.Random.Range(BetPosList[endPos].miny, BetPosList[endPos].maxy);

            GameObject go = Instantiate(goldPrefab) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = pos;
            go.transform.localScale = Vector3.one * 1.1f;
            go.GetComponent<UISprite>().spriteName = spriteName;

            // The coin is registered at spawn, before it arrives, so a sweep that starts
            // mid-flight still includes it.
            if (!siteGoldList.ContainsKey(endPos))
            {
                siteGoldList.Add(endPos, new List<GameObject>());
            }
            siteGoldList[endPos].Add(go);


            // iTween calls the completion method by its name on this object, so renaming
            // GoldDonghua1 would silently drop the landing effect.
            Hashtable args = new Hashtable();
            args.Add("x", px);
            args.Add("y", py);
            args.Add("time", tweenTime);
            args.Add("isLocal", true);
            args.Add("delay", delaytime);
            args.Add("movetopath", false);
            args.Add("easeType", iTween.EaseType.linear);
            args.Add("oncomplete", "GoldDonghua1");
            args.Add("oncompletetarget", this.gameObject);
            args.Add("oncompleteparams", go);
            iTween.MoveTo(go, args);
        }

        private void createGold(int sPos, int endPos)
        {
            createCM(sPos, endPos, "jinbi");
        }

        /// <summary>
        /// The landing effect shrinks the coin from its 1.1 spawn scale back to 1 over 0.2 s. It
        /// reuses an existing TweenScale and resets it so the effect replays from the start.
        /// </summary>
        void GoldDonghua1(GameObject go)
        {
            TweenScale tweenScale = go.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = go.AddComponent<TweenScale>();
            }
            tweenScale.from = Vector3.one * 1.1f;
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.2f;
            tweenScale.delay = 0;
            tweenScale.method = UITweener.Method.Linear;
            tweenScale.ResetToBeginning();
            tweenScale.enabled = true;
            tweenScale.PlayForward();

            SoundNiuNiu.PlayDGSound();
        }

        /// <summary>
        /// Only entries with isWinLost 0 and a multiple above 1 get coins, and they fly from start
        /// point 1. The coin count uses the absolute value, so a negative winGold still scales it.
        /// </summary>
        public void GoldDonghua2()
        {
            for (int i = 0; i < SelfResultData.Count; i++)
            {
                if (SelfResultData[i].isWinLost == 0)//庄家赢了
                {
                    if (SelfResultData[i].multiple > 1)//不是通赔
                    {
                        createSomeCM(1, SelfResultData[i].betUserId - 2, Math.Abs(SelfResultData[i].winGold));
                    }
                }
            }
        }
        public void GoldDonghua3()
        {
            bool needPlaySound = false;
            for (int i = 0; i < SelfResultData.Count; i++)
            {
                if (SelfResultData[i].isWinLost == 0)//庄家赢了
                {
                    // An area with no coins is still marked resolved in jieSuanWan, but it adds no
                    // sweep and no sound.
                    if (siteGoldList.ContainsKey(SelfResultData[i].betUserId - 2))
                    {
                        DebugLog.Info("庄家吃" + (SelfResultData[i].betUserId - 2));
                        List<GameObject> goldlist = siteGoldList[SelfResultData[i].betUserId - 2];
                        for (int j = 0; j < goldlist.Count; j++)
                        {
                            GoldDonghuaEnd(goldlist[j], new Vector3(-530, 460));
                        }
                        needPlaySound = true;
                    }
                    // Added whether or not the area had coins, so the settled count still reaches
                    // 4.
                    jieSuanWan.Add(SelfResultData[i].betUserId);
                }
            }
            if (needPlaySound)
            {
                SoundNiuNiu.PlayCMSound();
            }
        }
        /// <summary>
        /// For a player-won entry, the site at index betUserId minus 1 supplies allBetGold. Coins
        /// fly from start point 2, so an area with no stake gets none.
        /// </summary>
        public void GoldDonghua4()
        {
            for (int i = 0; i < SelfResultData.Count; i++)
            {
                if (SelfResultData[i].isWinLost == 1)//玩家赢了 庄家跑
                {
                    DebugLog.Info("庄家吐" + (SelfResultData[i].betUserId - 2));
                    // sites is indexed one higher than the coin areas for the same betUserId.
                    if (NiuNiuController.instance.sitePanelGO.sites[SelfResultData[i].betUserId - 1].GetComponent<siteItem>().allBetGold > 0)
                    {
                        createSomeCM(2, SelfResultData[i].betUserId - 2, NiuNiuController.instance.sitePanelGO.sites[SelfResultData[i].betUserId - 1].GetComponent<siteItem>().allBetGold);
                    }
                }
            }
        }
        /// <summary>
        /// Every coin listed for a player-won area flies away and is destroyed. Entries with
        /// isWinLost values other than 0 or 1 are ignored here and in every other step.
        /// </summary>
        public void GoldDonghua5()
        {
            bool needPlaySound = false;
            for (int i = 0; i < SelfResultData.Count; i++)
            {
                if (SelfResultData[i].isWinLost == 1)//玩家赢了 庄家跑
                {
                    if (siteGoldList.ContainsKey(SelfResultData[i].betUserId - 2))
                    {
                        DebugLog.Info("玩家吃" + (SelfResultData[i].betUserId - 2));
                        List<GameObject> goldlist = siteGoldList[SelfResultData[i].betUserId - 2];
                        for (int j = 0; j < goldlist.Count; j++)
                        {
                            // When winGold is positive, the first five coins in the list go to the
                            // left target and the rest go right. Otherwise all of them go right.
                            if (SelfResultData[i].winGold > 0 && j < 5)
                            {
                                GoldDonghuaEnd(goldlist[j], new Vector3(-795, -454));
                            }
                            else
                            {
                                GoldDonghuaEnd(goldlist[j], new Vector3(840, -454));
                            }
                        }
                        needPlaySound = true;
                    }
                    jieSuanWan.Add(SelfResultData[i].betUserId);
                }
            }
            if (needPlaySound)
            {
                SoundNiuNiu.PlayCMSound();
            }
        }

        /// <summary>
        /// Each coin gets its own random 0 to 0.3 s delay so the sweep spreads out. The easeInBack
        /// flight lasts 1.5 s and ends in GoldDestroy.
        /// </summary>
        private void GoldDonghuaEnd(GameObject go, Vector3 endPos)
        {
            float delaytime = UnityEngine.Random.Range(0f, 0.3f);
            Hashtable args = new Hashtable();
            args.Add("x", endPos.x);
            args.Add("y", endPos.y);
            args.Add("time", 1.5f);
            args.Add("isLocal", true);
            args.Add("delay", delaytime);
            args.Add("movetopath", false);
            args.Add("easeType", iTween.EaseType.easeInBack);
            args.Add("oncomplete", "GoldDestroy");
            args.Add("oncompletetarget", this.gameObject);
            args.Add("oncompleteparams", go);
            iTween.MoveTo(go, args);
        }

        /// <summary>
        /// Invoked by iTween through its completion name.
        /// </summary>
        private void GoldDestroy(GameObject gameObject)
        {
            Destroy(gameObject);
        }
        
        /// <summary>
        /// Depth 6 draws coins above the layer at depth 4; the controller lowers it only while
        /// cards are dealt.
        /// </summary>
        public void setDepth(bool isTop)
        {
            if (isTop)
            {
                gameObject.GetComponent<UIPanel>().depth = 6;
            }
            else
            {
                gameObject.GetComponent<UIPanel>().depth = 4;
            }
        }
        /// <summary>
        /// Destroys every coin still tracked and empties the map, so the next round's area lists
        /// start empty.
        /// </summary>
        public void Clear()
        {
            foreach (var list in siteGoldList.Values)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    Destroy(list[i]);
                }
            }
            siteGoldList.Clear();
        }
    }

}
