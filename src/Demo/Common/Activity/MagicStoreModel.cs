/*
 * Holds a shop activity. SetUserData builds the goods list from the server's full list and marks
 * each good bought when its goodsId appears in the purchased list. Goods are kept both as an
 * ordered list and as a dictionary keyed by goodsId. SetBuyedId updates both after a purchase, and
 * GetCostJinbi reads a price back.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Demo.Lib;
using Demo.Common.Activity;

namespace Demo.Common.Activity
{
	public class MagicStoreModel : ActivityBaseModel
	{
		private const ActivitiesType type = ActivitiesType.MagicStore;
		private Dictionary<int, UserBuyedInfo> dicBuyedInfoList = new Dictionary<int, UserBuyedInfo>();
		private List<UserBuyedInfo> buyedInfoList = new List<UserBuyedInfo>();

		public MagicStoreModel()
		{
		}

		public static MagicStoreModel GetOne(int id)
		{
			return (MagicStoreModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
		}


		public override void SetData()
		{
			detailConfig = GetDetailConfig();
		}

		public void SetUserData(string data)
		{
			JObject jo = JObject.Parse(data);

			JArray arrQuanBu = JArray.Parse(jo["QuanBu"].ToString());
			JArray arrYgmList = JArray.Parse(jo["Ygm"].ToString());
			buyedInfoList.Clear();
			dicBuyedInfoList.Clear();
			for (int i = 0; i < arrQuanBu.Count; i++)
			{
				UserBuyedInfo li;
				li = new UserBuyedInfo();
				li.itemName = arrQuanBu[i]["itemName"].ToString();	
				li.itemID = (int)arrQuanBu[i]["itemID"];	
				li.goodsId = (int)arrQuanBu[i]["goodsId"];	
				// For these five item ids the server's getNum is divided by 24 with integer
				// division, so 72 gives 3 and 30 gives 1.
				if(li.itemID == 84 || li.itemID == 88|| li.itemID == 87|| li.itemID == 86|| li.itemID == 85)
				{
					li.getNum = (int)arrQuanBu[i]["getNum"] / 24;
				}
				else
				{
					li.getNum = (int)arrQuanBu[i]["getNum"];	
				}		
				li.costJinbi = (int)arrQuanBu[i]["costJinbi"];
				if (arrYgmList != null)
				{
					for (int j = 0; j < arrYgmList.Count; j++)
					{
						if ((int)arrQuanBu[i]["goodsId"] == (int)arrYgmList[j]["goodsID"])
						{
							li.isBuyed = true;
						}
					}	
				}
				else
				{
					li.isBuyed = false;
				}
				buyedInfoList.Add(li);
				// Add throws if two goods share a goodsId.
				dicBuyedInfoList.Add((int)arrQuanBu[i]["goodsId"], li);
			}

		}

		public void SetBuyedId(int id)
		{
			// Throws if id is not a loaded goodsId. The updated record is written back into the
			// dictionary and into every matching list entry so both collections agree.
			UserBuyedInfo li = dicBuyedInfoList[id];
			li.isBuyed = true;
			dicBuyedInfoList[id] = li;
			for (int i = 0; i < buyedInfoList.Count; i++)
			{
				if (buyedInfoList[i].goodsId == id)
				{
					buyedInfoList[i] = li;
				}
			}
		}
			
		public List<UserBuyedInfo> GetBuyedInfoList()
		{
			return buyedInfoList;
		}

		public Dictionary<int, UserBuyedInfo> GetDic()
		{
			return dicBuyedInfoList;
		}

		public int GetCostJinbi(int goodID)
		{
			int nums = 0;
			if (buyedInfoList != null)
			{
				for (int i = 0; i < buyedInfoList.Count; i++)
				{
					if (goodID == buyedInfoList[i].goodsId)
					{
						// Keeps the last match, and returns 0 when no good has that id.
						nums = buyedInfoList[i].costJinbi;
					}
				}
			}
			return nums;
		}
	}
}
