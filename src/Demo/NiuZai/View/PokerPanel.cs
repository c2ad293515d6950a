/*
 * Deals and reveals nine cards. FapaiAnimate slides each card from the centre to its pokerPos slot
 * with staggered delays and flips card 2 after two seconds. ShowResult later flips the other cards
 * in three timed waves, and showPokerGrey dims the cards outside the winning set. ShowPokerFace
 * plays a five-frame flip and then shows the child sprite named by the card id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuZai.Model;
using Demo.Lib;

namespace Demo.NiuZai.View
{
	public class PokerPanel : MonoBehaviour
	{
		public GameObject[] pokers;
		
		/// <summary>
		/// Slot positions by card index; FapaiAnimate and Clear assume exactly nine cards in
		/// pokers.
		/// </summary>
		private List<Vector3> pokerPos = new List<Vector3> {
			new Vector3(-460, 440),
			new Vector3(-410, 440),
			new Vector3(-220, 460),
			new Vector3(-110, 460),
			new Vector3(0, 460),
			new Vector3(110, 460),
			new Vector3(220, 460),
			new Vector3(410, 440),
			new Vector3(460, 440)
		};
		
		/// <summary>
		/// Clear parks cards here, far outside the view, instead of deactivating them.
		/// </summary>
		private Vector3 faraway = new Vector3 (10000, 0, 0);
		
		/// 显示结果
		public void ShowResult(int[] pokerValueList) {
			StartCoroutine (lateShowResult (pokerValueList));
		}
		
		/// 显示结果
		private IEnumerator lateShowResult(int[] pokerValueList) {
			// Card 2 was already revealed while dealing, so it is skipped here; pokerValueList
			// needs at least nine entries.
			StartCoroutine (ShowPokerFace (pokers [0], pokerValueList [0]));
			StartCoroutine (ShowPokerFace (pokers [1], pokerValueList [1]));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (ShowPokerFace (pokers [7], pokerValueList [7]));
			StartCoroutine (ShowPokerFace (pokers [8], pokerValueList [8]));
			yield return new WaitForSeconds (0.5f);

			StartCoroutine (ShowPokerFace (pokers [3], pokerValueList [3]));
			StartCoroutine (ShowPokerFace (pokers [4], pokerValueList [4]));
			StartCoroutine (ShowPokerFace (pokers [5], pokerValueList [5]));
			StartCoroutine (ShowPokerFace (pokers [6], pokerValueList [6]));
		}

		public void showPokerGrey(int[] winPokerList) {
			List<int> list = new List<int> (winPokerList);
			for (int i = 0; i < pokers.Length; i++) {
				// Works on position indices, not card ids: any card whose index is missing from
				// winPokerList is dimmed to half brightness. ShowPokerFace restores white.
				if (!list.Contains(i)) {
					pokers[i].transform.Find("Sprite").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
				}
			}
		}

		public void FapaiAnimate(int showPokerId) {
			for (int i = 0; i < 9; i++) {
				pokers [i].transform.localPosition = Vector3.zero;
				ShowPokerBack (pokers [i]);
				// Card i starts after i*0.2 seconds, so card 8 leaves at 1.6 seconds, before card
				// 2 flips at 2 seconds.
				TweenUtil.TweenMove(pokers [i], Vector3.zero, pokerPos[i], 0.1f, i*0.2f);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(PlayFaPaiSound), i*0.2f);
			}
			
			StartCoroutine (ShowPokerFace (pokers [2], showPokerId, 2f));
		}
		
		private void PlayFaPaiSound() {
			SoundNiuZai.PlayFaPai();
		}
		
		/// 显示牌面内容
		public IEnumerator ShowPokerFace(GameObject poker, int pokerId, float delay = 0f) {
			yield return new WaitForSeconds (delay);
			SoundNiuZai.PlayFanPai ();
			
			 
			UISprite sprite = poker.GetComponent<UISprite>();
			
			for (int i = 0; i < 5; i++) {
				yield return new WaitForSeconds (0.05f);
				sprite.spriteName = "pai-fanpai" + i;
			} 
			
			yield return new WaitForSeconds (0.05f);
			
			poker.transform.Find("Sprite").gameObject.SetActive(true);
			poker.transform.Find("Sprite").GetComponent<UISprite>().spriteName = pokerId.ToString();
			poker.transform.Find("Sprite").GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
		}
		
		// 显示牌背
		public void ShowPokerBack(GameObject poker) {
			poker.GetComponent<UISprite>().spriteName = "pai-beimian";
			poker.transform.Find("Sprite").gameObject.SetActive(false);
		}

		/// 清理纸牌
		public void Clear() {
			for (int i = 0; i < 9; i++) {
				pokers [i].transform.localPosition = faraway;
				ShowPokerBack (pokers [i]);
			}
		}
	}
}
