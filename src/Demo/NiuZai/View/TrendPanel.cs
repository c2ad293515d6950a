/*
 * Shows a row of recent round results. refreshTrend takes a new list, hides slot 0 and slides each
 * other slot onto its left neighbour over two seconds. EndAnimate runs 2.8 seconds later to reset
 * the slots to fixed positions and repaint them from the new list. The result looks as if the row
 * scrolled by one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuZai.View
{
	using TrendSet = List<int>;
	using Demo.Lib;
	using Demo.NiuZai.Model;
	
	public class TrendPanel : MonoBehaviour
	{
		public UISprite[] trendGOList;
		public GameObject winFx;
		private List<Vector3> winFxPosList = new List<Vector3> {
			new Vector3(-420, -180, 0),
			new Vector3(0, -180, 0),
			new Vector3(420, -180, 0)
		};

		private Vector3 winFxPosEnd = new Vector3(234, 0, 0);

		/// 趋势集合
		private TrendSet trendList = new TrendSet {
			0, 0, 0, 0, 0, 0, 0, 0, 0
		};
		
		void Start()
		{
			EndAnimate();
		}

		/// 刷新趋势
		public void refreshTrend(TrendSet list) {
			trendList = list;
			winFx.SetActive (true);
			SoundNiuZai.PlayTrendWin();
			// winSite1 indexes the three start points, so it must be 0 to 2 when set.
			if (NiuZaiController.GetOne ().winSite1 != -1) {
				TweenUtil.TweenMove (winFx, winFxPosList [NiuZaiController.GetOne ().winSite1], winFxPosEnd, 2f, 0.5f);
			}

			for (int i = 0; i < trendGOList.Length; i++)
			{	
				if(i == 0)
				{
					trendGOList[i].gameObject.SetActive(false);
				}
				else
				{
					TweenUtil.TweenMove(trendGOList[i].gameObject, trendGOList[i].transform.localPosition, trendGOList[i - 1].transform.localPosition, 2, 0.5f);
				}
			}
			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(EndAnimate), 2.8f);
		}

		public void EndAnimate() {
			winFx.SetActive (false);
			for (int i = 0; i < trendGOList.Length; i++)
			{
				trendGOList[i].gameObject.SetActive(true);
				// Slots sit 57 apart starting at -228: slot 0 is at -228 and slot 8 at 228.
				trendGOList[i].transform.localPosition = new Vector3(-228 + i*57, 0, 0);
				if(trendList[i] == 1) {
					trendGOList[i].spriteName = "niuzai-hongdian";
				}
				else if(trendList[i] == 3) {
					trendGOList[i].spriteName = "niuzai-landian";
				}
				else {
					trendGOList[i].spriteName = "lanhongdi";
				}
			}
		}
	}
}
