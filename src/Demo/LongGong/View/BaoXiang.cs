/*
 * Shows a treasure chest that bursts and sends its rewards flying to a player's seat. Show clones
 * the chest prefab, picks its wooden or gold look, copies the items and starts the coroutine.
 * After 1.9 s the coroutine drops the items toward that user's seat and destroys the chest 0.6 s
 * later. FishDropItems routes each item to a drop animation by id, and the local player
 * (UserInfo.Role.Id) often gets a variant without a target or a delayed gain label on their own
 * seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Demo.Common.Model;
using Demo.LongGong.Network;
using Demo.LongGong.Model;
using LitJson;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.LongGong.View
{
	public class BaoXiang : MonoBehaviour
	{
        /// <summary>
        /// Set by Show before StartDo runs. It picks the target seat and decides whether the
        /// local-player drop variants are used.
        /// </summary>
        private uint userId;
        List<LongGongItemInfo> itemInfoList = new List<LongGongItemInfo>();
        public GameObject itemPrefab;
        public GameObject jinbaoxiang;
        public GameObject mubaoxiang;

        void StartDo()
        {
            StartCoroutine(showFx());
        }
        IEnumerator showFx()
        {
            yield return new WaitForSeconds(0.9f);
            Demo.Common.Model.SoundCommon.PlayDanLie();
            yield return new WaitForSeconds(1.0f);
            List<GameObject> itemGOList = new List<GameObject>();
            // 掉落物品的位置
            var site = SitePanel.GetOne().GetSiteByUserId(userId);
            // GetSiteByUserId returns null when no seat has this owner, so the drops are skipped
            // for a user not seated in SitePanel.
            if (site != null)
            {
                // Seat positions are shifted by (960, 540) into the drop helpers' space.
                // FishDropItems adds the offset back for the coin flights.
                Vector3 endPos = (site.transform.localPosition - new Vector3(960, 540, 0));
                FishDropItems(userId, itemInfoList, transform.localPosition, endPos);
            }
            yield return new WaitForSeconds(0.6f);

            Destroy(this.gameObject);
        }

        /// <summary>
        /// itemList must not be null, since its Length is read. An empty array gives a chest that
        /// opens with no drops. type 0 is wooden and any other value is gold. Only pos.x is kept
        /// and y is fixed at 550.
        /// </summary>
        public static void Show(uint userId, Vector3 pos, LongGongItemInfo[] itemList, int type = 0)
        {
            GameObject obj = GOManager.getOne().Get("WuQiMen/BaoXiang");
            GameObject tmp = Instantiate(obj) as GameObject;
            tmp.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
            tmp.transform.localPosition = new Vector3(pos.x, 550);
            tmp.transform.localScale = Vector3.one;
            tmp.transform.localEulerAngles = Vector3.zero;
            tmp.GetComponent<BaoXiang>().userId = userId;

            // 宝箱样式 0为木，1为金
            if (type == 0)
            {
                tmp.GetComponent<BaoXiang>().jinbaoxiang.SetActive(false);
                tmp.GetComponent<BaoXiang>().mubaoxiang.SetActive(true);
            }
            else
            {
                tmp.GetComponent<BaoXiang>().jinbaoxiang.SetActive(true);
                tmp.GetComponent<BaoXiang>().mubaoxiang.SetActive(false);
            }
            
            for (int i = 0; i < itemList.Length; i++)
            {
                tmp.GetComponent<BaoXiang>().itemInfoList.Add(itemList[i]);
            }
            tmp.GetComponent<BaoXiang>().StartDo();
        }

        /// <summary>
        /// Stacks with itemCount 0 are skipped. Ids 1, 2 and 3 and ids 99 to 102 have their own
        /// animations. Any other id goes to ThingsDrops, with the start moved by (-960, -540) so it
        /// is in the same space as endPos.
        /// </summary>
        private static void FishDropItems(uint userId, List<LongGongItemInfo> dropsItemNum, Vector3 pos, Vector3 endPos)
        {
            foreach (LongGongItemInfo item in dropsItemNum)
            {
                int _dropItemId = item.itemId;

                if (item.itemCount == 0L)
                {
                    continue;
                }

                if (_dropItemId == 1)
                {
                    if (userId == UserInfo.Role.Id)
                    {
                        // The gain label shows 2 s later, and the seat is looked up again only
                        // when the task runs.
                        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate(){
                            SitePanel.GetOne().GetSiteByUserId(userId).showGainGold(item.itemCount);
                        }), 2.0f);
                    }
                    // 金币
                    JinbiFrame.showCoin(pos + new Vector3(0, -100), endPos + new Vector3(960, 540, 0), 5, true, true, 0, 0);
                    // The three coin flights start 100 units apart vertically (below, level with
                    // and above pos) and are otherwise identical.
                    JinbiFrame.showCoin(pos, endPos + new Vector3(960, 540, 0), 5, true, true, 0, 0);
                    JinbiFrame.showCoin(pos + new Vector3(0, 100), endPos + new Vector3(960, 540, 0), 5, true, true, 0, 0);
                }
                else if (_dropItemId == 2)
                {
                    if (userId == UserInfo.Role.Id)
                    {
                        // The local player's pearls get a zero end vector, while other players'
                        // pearls fly to their seat.
                        ItemDrops.PearlDrops(pos, new Vector3());
                    }
                    else
                    {
                        ItemDrops.PearlDrops(pos, endPos);
                    }
                }
                else if (_dropItemId == 3)
                {
                    // 钻石
                    ZuanShiDrops(pos, userId, endPos, (int)item.itemCount);

                    if (userId == UserInfo.Role.Id)
                    {
                        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                        {
                            SitePanel.GetOne().GetSiteByUserId(userId).showGainDiamond(item.itemCount);
                        }), 2.0f);
                    }
                }
                else if (_dropItemId == 99 || _dropItemId == 100 || _dropItemId == 101 || _dropItemId == 102)
                {
                    // 道弹
                    DaoDanDrops(_dropItemId, pos, userId, endPos, (int)item.itemCount);
                }
                else
                {
                    if (userId == UserInfo.Role.Id)
                    {
                        ThingsDrops(pos - new Vector3(960, 540, 0), endPos, _dropItemId, (int)item.itemCount, null);
                    }
                    else
                    {
                        ThingsDrops(pos - new Vector3(960, 540, 0), endPos, _dropItemId, (int)item.itemCount, null);
                    }
                }
            }
        }

        /// <summary>
        /// Draws at most 20 shells, so num 35 gives 20. Each shell gets a random integer offset of
        /// -200 to 199 on x and y, is shifted by (-960, -540) and is flattened to z 0. Only other
        /// players' shells are sent to endPos.
        /// </summary>
        private static void ZuanShiDrops(Vector3 pos, uint userId, Vector3 endPos, int num)
        {
            if (num > 20)
            {
                num = 20;
            }
            for(int i = 0; i < num; i++){
                int x = UnityEngine.Random.Range(-200, 200);
                int y = UnityEngine.Random.Range(-200, 200);
                Vector3 p = pos + new Vector3(x, y) - new Vector3(960, 540, 0);
                p = new Vector3(p.x, p.y, 0);
                if (userId == UserInfo.Role.Id)
                {
                    ItemDrops.ShellDropsVector(p, 0.0f);
                }
                else
                {
                    ItemDrops.ShellDropsVector(p, 0.0f, endPos);
                }
            }
        }

        /// <summary>
        /// Uses the same scatter as ZuanShiDrops but with no cap, one drop per item. The local
        /// player's drops pass a zero end and ItemDrops.UpdateAll.
        /// </summary>
        private static void DaoDanDrops(int itemId, Vector3 pos, uint userId, Vector3 endPos, int num)
        {
            for(int i = 0; i < num; i++){
                int x = UnityEngine.Random.Range(-200, 200);
                int y = UnityEngine.Random.Range(-200, 200);
                Vector3 p = pos + new Vector3(x, y) - new Vector3(960, 540, 0);
                p = new Vector3(p.x, p.y, 0);
                if (userId == UserInfo.Role.Id)
                {
                    ItemDrops.ThingDrops(itemId, p, Vector3.zero, ItemDrops.UpdateAll);
                }
                else
                {
                    ItemDrops.ThingDrops(itemId, p, endPos);
                }
            }
        }

        // 掉落物品通用接口
        public static void ThingsDrops(Vector3 pos, Vector3 endPos, int itemId, int num, EventDelegate.Callback callback = null)
        {
            // The first drop lands exactly on pos and the rest are scattered. For example, num 25
            // gives one drop at pos and 19 around it.
            num = num > 20 ? 20 : num;
            for(int i = 0; i < num; i++){
                Vector3 tmp = Vector3.zero;
                if(i > 0){
                    tmp = new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-200, 200));
                }
                ItemDrops.ThingDrops(itemId, pos + tmp, endPos);
            }
        }
    }
}
