/*
 * Spawns fish under the PaTa UI node on a repeating timer while a level runs. StartSendFish picks
 * an interval from the current level and schedules sendFish. sendFish takes the level's task fish
 * type from the config or draws a random one, picks one of that type's path ids and hands the
 * loaded path to FishBase.Create with a running fishId. Start must run first: it publishes
 * Instance, tilts the PaTa parent and loads the path data that sendFish reads, and EndSendFish
 * cancels the timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.PaTa.Model;
using Demo.Common.Model;

namespace Demo.PaTa.View
{
	public class FishCreator : MonoBehaviour
	{
		/// <summary>
		/// Assigned in Start, so it stays null until this component's Start has run.
		/// </summary>
		public static FishCreator Instance = null;

		/// <summary>
		/// Holds only the list chosen by the last sendFish call; the assignment there shares the
		/// map's list rather than copying it.
		/// </summary>
		private List<int> pathIdList;

		/// <summary>
		/// Maps a fish type to the path ids it may follow, and sendFish picks one entry uniformly;
		/// for example, type 5 gets one of 111 to 114, each with chance 1/4. Every type sendFish
		/// can use must be a key here, or the indexer throws KeyNotFoundException.
		/// </summary>
		private Dictionary<int, List<int>> fishPathIdMap;

		/// <summary>
		/// Fallback types for when the level config returns -1. Each of its 36 entries is a key of
		/// fishPathIdMap, so the path lookup cannot miss for these.
		/// </summary>
		private List<int> randFishTypeList;

		/// <summary>
		/// Id passed to FishBase.Create; it starts at 0, grows by one per spawned fish and is not
		/// reset by EndSendFish.
		/// </summary>
		private int fishId;

		public FishCreator()
		{
			pathIdList = new List<int>();

			fishPathIdMap = new Dictionary<int, List<int>>();
			fishPathIdMap.Add(0, new List<int>(){101,102,103,104,105,106});
			fishPathIdMap.Add(1, new List<int>(){101,102,103,104,105,106});
			fishPathIdMap.Add(2, new List<int>(){101,102,103,104,105,106});
			fishPathIdMap.Add(3, new List<int>(){121,122,123,124,125,126,127,128});
			fishPathIdMap.Add(4, new List<int>(){121,122,123,124,125,126,127,128});
			fishPathIdMap.Add(5, new List<int>(){111,112,113,114});
			fishPathIdMap.Add(6, new List<int>(){121,122,123,124,125,126,127,128});
			fishPathIdMap.Add(7, new List<int>(){111,112,113,114});
			fishPathIdMap.Add(8, new List<int>(){111,112,113,114});
			fishPathIdMap.Add(100, new List<int>(){221,223,205});
			fishPathIdMap.Add(101, new List<int>(){222,224,208});
			fishPathIdMap.Add(102, new List<int>(){201,203,206});
			fishPathIdMap.Add(103, new List<int>(){231,233,207});
			fishPathIdMap.Add(104, new List<int>(){121,122,123,124,125,126,127,128});
			fishPathIdMap.Add(105, new List<int>(){111,112,113,114});
			fishPathIdMap.Add(106, new List<int>(){212,214,215,216});
			fishPathIdMap.Add(107, new List<int>(){211,212,213,214});
			fishPathIdMap.Add(108, new List<int>(){211,213,214,216});
			fishPathIdMap.Add(109, new List<int>(){213,214,215,216});
			fishPathIdMap.Add(200, new List<int>(){311,314,333,334,321,323});
			fishPathIdMap.Add(201, new List<int>(){312,313,322,324,326,328,335,336});
			fishPathIdMap.Add(202, new List<int>(){311,314,321,323,325,327,335,336});
			fishPathIdMap.Add(203, new List<int>(){301,302,303,304,311,314,317,318});
			fishPathIdMap.Add(204, new List<int>(){1801,1802,1805,1806});
			fishPathIdMap.Add(205, new List<int>(){301,302,303,304,305,307,341,342});
			fishPathIdMap.Add(206, new List<int>(){301,302,303,304,305,306,307,308});
			fishPathIdMap.Add(207, new List<int>(){1601,1602,1603,1604,1605,1606,1607,1608});
			fishPathIdMap.Add(208, new List<int>(){1501,1502,1503,1504,1505,1506,1507,1508});
			fishPathIdMap.Add(209, new List<int>(){301,302,303,304,305,306,307,308});
			fishPathIdMap.Add(210, new List<int>(){1801,1802,1805,1806});
			fishPathIdMap.Add(211, new List<int>(){1801,1802,1805,1806});
			fishPathIdMap.Add(212, new List<int>(){1801,1802,1805,1806});
			fishPathIdMap.Add(213, new List<int>(){1601,1602,1603,1604,1605,1606,1607,1608});
			fishPathIdMap.Add(214, new List<int>(){1501,1502,1503,1504,1505,1506,1507,1508});
			fishPathIdMap.Add(215, new List<int>(){1707,1708});
			fishPathIdMap.Add(300, new List<int>(){601,602,603,604});
			fishPathIdMap.Add(301, new List<int>(){601});
			fishPathIdMap.Add(302, new List<int>(){601});
			fishPathIdMap.Add(303, new List<int>(){601});
			fishPathIdMap.Add(304, new List<int>(){601});
			fishPathIdMap.Add(401, new List<int>(){401,402});
			fishPathIdMap.Add(402, new List<int>(){1501,1502,1503,1504,1505,1506,1507,1508});
			fishPathIdMap.Add(403, new List<int>(){401,402});
			fishPathIdMap.Add(404, new List<int>(){404});
			fishPathIdMap.Add(405, new List<int>(){405});
			fishPathIdMap.Add(450, new List<int>(){450});
			fishPathIdMap.Add(451, new List<int>(){451,452,453,454,455,456,457,458,459,460,461,462});
			fishPathIdMap.Add(452, new List<int>(){451,452,453,454,455,456,457,458,459,460,461,462});
			fishPathIdMap.Add(500, new List<int>(){1707,1708});
			fishPathIdMap.Add(600, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(601, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(602, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(603, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(604, new List<int>(){1801,1802,1805,1806});
			fishPathIdMap.Add(605, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(606, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(607, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(608, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(609, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(610, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(611, new List<int>(){701,702,703,704,705,706,707,708});
			fishPathIdMap.Add(612, new List<int>(){701,702,703,704,705,706,707,708});

			randFishTypeList = new List<int>(){0,1,2,3,4,5,6,7,8,100,101,102,103,104,105,106,107,108,109,200,201,202,203,204,205,206,207,208,209,210,211,212,213,214,215,300};

		}

		private void Start()
		{
			Instance = gameObject.GetComponent<FishCreator>();

			// Tilts the parent of the PaTa node 75 degrees about the x axis; sendFish creates its
			// fish under that same node.
			GameObject.Find("UI Root/Resolution/PaTa").transform.parent.localEulerAngles = new Vector3(75,0,0);

			// Loads the path data here so it is present before sendFish looks up paths by id.
			Demo.Buyu.Model.FishPath.LoadPathData();
		}

		/// <summary>
		/// The first call happens at once (delay 0) and then repeats every 36 s on levels 15 and
		/// 16, 35 s on 17, 180 s on 18 and 20, 300 s on 19, and 2 s on any other level. Calling
		/// this again before EndSendFish adds a second repeating schedule.
		/// </summary>
		public void StartSendFish()
		{
			if(PaTaGameModel.Instance.GetCurrLevel() == 15)
			{
				InvokeRepeating("sendFish", 0, 36);
			}
			else if(PaTaGameModel.Instance.GetCurrLevel() == 16)
			{
				InvokeRepeating("sendFish", 0, 36);
			}
			else if(PaTaGameModel.Instance.GetCurrLevel() == 17)
			{
				InvokeRepeating("sendFish", 0, 35);
			}
			else if(PaTaGameModel.Instance.GetCurrLevel() == 18)
			{
				InvokeRepeating("sendFish", 0, 180);
			}
			else if(PaTaGameModel.Instance.GetCurrLevel() == 19)
			{
				InvokeRepeating("sendFish", 0, 300);
			}
			else if(PaTaGameModel.Instance.GetCurrLevel() == 20)
			{
				InvokeRepeating("sendFish", 0, 180);
			}
			else
			{
				InvokeRepeating("sendFish", 0, 2);
			}

		}

		public void EndSendFish()
		{
			// Cancelling by method name stops every pending repeat of sendFish, however many
			// StartSendFish set up.
			CancelInvoke("sendFish");

			// Any exception from Kuaidianpao is swallowed, so ending the spawn never throws to the
			// caller.
			try
			{
				Demo.Buyu.View.FishBase.Kuaidianpao();
			}
			catch(Exception)
			{}
		}

		void sendFish()
		{	
			//鱼的类型
			int fishType = PaTaConfigModel.Instance.GetTaskFishId(PaTaGameModel.Instance.GetCurrLevel());
			
			// A value of -1 means the level gives no task fish, so a random type is drawn instead.
			// Random.Range with ints excludes its upper bound, which gives indexes 0 to Count - 1.
			if( fishType == -1 )
			{
				//此鱼可作为小怪出现
				int id = UnityEngine.Random.Range(0, randFishTypeList.Count);
				fishType = randFishTypeList[id];
			}
			
			//鱼的生成时间(此处定为当前时间 + delay)
			long delay = 0;
			
			//鱼的路线轨迹ID
			pathIdList = fishPathIdMap[fishType];
			int id2 = UnityEngine.Random.Range(0,pathIdList.Count);
			int pathid = pathIdList[id2];	
			
			// 鱼的配置路线
			List<Demo.Buyu.Model.FishPathPoint> path = Demo.Buyu.Model.FishPath.getPath(pathid);
			
			//鱼的大小
			Vector3 scale = new Vector3(10,10,10);
			
			//鱼运行速度
			float mSpeed = 0.5f;
			
			//终于建立好这个鱼
			Demo.Buyu.View.FishBase.Create(fishId,fishType,System.DateTime.Now.Ticks + delay, path, scale,mSpeed, 0, 0, 0, "UI Root/Resolution/PaTa");

			fishId++;
		}

	}
}
