/*
 * Animates coins for bets and payouts across eight bet areas. createSomeGold turns a bet amount
 * into one to eight coins. Each coin is spawned at a player-side start point, flown by iTween to a
 * random spot inside its area, and kept in a per-area list. After a round, GoldDonghua5 reads the
 * two winning area indices from NiuZaiController and flies those areas' coins to the bottom
 * corners, destroying each coin when its move ends. Clear destroys every listed coin and empties
 * the lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuZai.Model;
using Demo.Lib;

namespace Demo.NiuZai.View
{
	public class GoldPanel : MonoBehaviour {

		public GameObject goldPrefab;	
		
		/// <summary>
		/// Coins per bet area, keyed by the zero-based index into BetPosList; an area's list is
		/// created when the first coin lands there.
		/// </summary>
		private Dictionary<int, List<GameObject>> siteGoldList = new Dictionary<int, List<GameObject>>();
		
		private struct posInfo{
			public int minx;
			public int miny;
			public int maxx;
			public int maxy;
			public posInfo(int a,int b,int c,int d){
				minx=a;
				miny=b;
				maxx=c;
				maxy=d;
			}
		}
		/// <summary>
		/// Local-space rectangles of the eight bet areas, ordered by zero-based area index; an
		/// index outside 0 to 7 makes createCM throw.
		/// </summary>
		private List<posInfo> BetPosList = new List<posInfo>{
			new posInfo(-514,57,-250,236),
			new posInfo(-123,57,108,240),
			new posInfo(241,59,540,240),
			new posInfo(-527,-120,-288,-77),
			new posInfo(-170,-120,182,-77),
			new posInfo(305,-120,675,-77),
			new posInfo(-520,-302,-50,-235),
			new posInfo(70,-296,550,-235),
		};

		/// 创建多个筹码
		public void createSomeCM(int startPos, int endPos, long num) {
			createSomeGold (startPos, endPos, num);
		}
		
		#region 创建多个金币
		/// 创建多个金币
		public void createSomeGold (int startPos, int endPos, long num) {
			// The coin count grows by bracket. An amount under 10,000, including zero or a
			// negative value, gives one coin, and each higher bracket adds one. For example,
			// 75,000 is under 100,000 and gives three coins, while 10,000,000 or more gives eight.
			if (num < 10000) {
				createGold(startPos, endPos);
			} else if (num < 50000) {
				for (int i=0; i<2; i++) {
					createGold(startPos, endPos);
				}
			} else if (num < 100000) {
				for (int i=0; i<3; i++) {
					createGold(startPos, endPos);
				}
			} else if (num < 500000) {
				for (int i=0; i<4; i++) {
					createGold(startPos, endPos);
				}
			} else if (num < 1000000) {
				for (int i=0; i<5; i++) {
					createGold(startPos, endPos);
				}
			} else if (num < 5000000) {
				for (int i=0; i<6; i++) {
					createGold(startPos, endPos);
				}
			} else if (num < 10000000) {
				for (int i=0; i<7; i++) {
					createGold(startPos, endPos);
				}
			} else {
				for (int i=0; i<8; i++) {
					createGold(startPos, endPos);
				}
			}
		}
		#endregion

		private void createCM(int sPos, int endPos, string spriteName) {
			Vector3 startPos;
			float delay = 0.0f;
			// Start point 1 is the left corner with no delay. Any other value starts at the right
			// corner with a random delay of up to one second, so those coins arrive staggered.
			if(sPos==1){
				startPos = new Vector3(-750,-445);
			}else{
				startPos = new Vector3(840,-445);
				delay = Random.Range(0.0f, 1f);
			}
			// Integer Random.Range excludes its upper bound, so x runs from minx to maxx minus
			// one; for area 0 that is -514 to -251.
			int x = Random.Range (BetPosList[endPos].minx, BetPosList[endPos].maxx);
			int y = Random.Range (BetPosList[endPos].miny, BetPosList[endPos].maxy);
			GameObject obj = Instantiate (goldPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = startPos;
			obj.transform.localScale = Vector3.one * 1.1f;
			obj.GetComponent<UISprite>().spriteName = spriteName;

			if (!siteGoldList.ContainsKey (endPos))		{
				siteGoldList.Add (endPos, new List<GameObject>());
			}
			siteGoldList [endPos].Add (obj);
			Hashtable moveargs = new Hashtable (); 
			moveargs.Add ("x", x);
			moveargs.Add ("y", y);
			moveargs.Add ("time", 0.3f);
			moveargs.Add ("isLocal", true);
			moveargs.Add ("delay", delay);
			moveargs.Add ("movetopath", false); 
			moveargs.Add ("easeType", iTween.EaseType.linear);
			// iTween calls the completion method by name on oncompletetarget, so renaming
			// GoldDonghua1 or GoldDonghuaEnd breaks the callback without any compile error.
			moveargs.Add ("oncomplete", "GoldDonghua1");
			moveargs.Add ("oncompletetarget", this.gameObject);
			moveargs.Add ("oncompleteparams", obj);
			iTween.MoveTo (obj, moveargs);
		}

		// 创建金币
		private void createGold(int sPos, int endPos) {
			createCM (sPos, endPos, "jinbi");
		}
		
		// 金币落到下注区域的动画
		private void GoldDonghua1(GameObject go) {
			TweenUtil.TweenScale (go, Vector3.one * 1.1f, Vector3.one, 0.2f);
			SoundNiuZai.PlayChip();
		}
		
		// 金币从下注区域向玩家区域移动的动画
		public void GoldDonghua5() {
			int site = NiuZaiController.GetOne().winSite1;
			int site2 = NiuZaiController.GetOne().winSite2;
			
			bool hasPlaySound = false;
			if(site >= 0)
			{
				int i = 0; 
				int x;
				if (siteGoldList.ContainsKey(site) && siteGoldList[site].Count > 0) {
					foreach (var go in siteGoldList[site]) {	
						i += 1;
						// If the local player bet on this area, the first three coins (i from 1 to
						// 3) go to the left corner, where the player's own coins start; the rest
						// go to the right corner.
						if (NiuZaiController.GetOne().panelBet.GetMyBetValue(site) > 0L && i < 4) {
							x = -750;
						} else {
							x = 840;
						}
						float delay = Random.Range (0.0f, 0.3f);
						Hashtable moveargs = new Hashtable (); 
						moveargs.Add ("x", x);
						moveargs.Add ("y", -445);
						moveargs.Add ("time", delay);
						moveargs.Add ("isLocal", true);
						moveargs.Add ("delay", delay);
						moveargs.Add ("movetopath", false); 
						moveargs.Add ("easeType", iTween.EaseType.easeInBack);
						moveargs.Add ("oncomplete", "GoldDonghuaEnd");
						moveargs.Add ("oncompletetarget", this.gameObject);
						moveargs.Add ("oncompleteparams", go);
						iTween.MoveTo (go, moveargs);
					}
				}
					
				hasPlaySound = true;
			}
			
			if(site2 >= 0)
			{
				int i = 0; 
				int x;
				int y;
				if (siteGoldList.ContainsKey(site2) && siteGoldList[site2].Count > 0) {
					foreach (var go in siteGoldList[site2]) {
						i += 1;
						if (NiuZaiController.GetOne().panelBet.GetMyBetValue(site2) > 0L && i < 4) {
							x = -750;
						} else {
							x = 840;
						}
						float delay = Random.Range (0.0f, 0.3f);
						Hashtable moveargs = new Hashtable (); 
						moveargs.Add ("x", x);
						moveargs.Add ("y", -445);
						moveargs.Add ("time", 1.5f);
						moveargs.Add ("isLocal", true);
						moveargs.Add ("delay", delay);
						moveargs.Add ("movetopath", false); 
						moveargs.Add ("easeType", iTween.EaseType.easeInBack);
						moveargs.Add ("oncomplete", "GoldDonghuaEnd");
						moveargs.Add ("oncompletetarget", this.gameObject);
						moveargs.Add ("oncompleteparams", go);
						iTween.MoveTo (go, moveargs);
					}
				}
				
				hasPlaySound = true;
			}
			
			// The payout sound plays once if either winning index is set, even when the area holds
			// no coins.
			if(hasPlaySound) SoundNiuZai.PlayChouMa();
		}
		
		// 金币移动完成的处理
		private void GoldDonghuaEnd(GameObject gameObject) {
			Destroy (gameObject);
		}
		
		// 清理金币
		public void Clear() {
			foreach (var listGo in siteGoldList.Values) {
				for (int i=0; i<listGo.Count; i++) {
					GameObject.Destroy(listGo[i]);
				}
			}
			siteGoldList.Clear ();
		}
	}
}
