using System.Collections;
using UnityEngine;

namespace Demo.NiuZai.View
{
	/// <summary>
	/// The two fighters: "出战" after the deal (betting is open), "开战" when the cards are turned
	/// over. Each banner hides itself after 1.5 seconds.
	/// </summary>
	public class ChuZhanAnimatePanel : MonoBehaviour
	{
		public GameObject chuZhanSprite;
		public GameObject kaiZhanSprite;

		/// 出战
		public void ChuZhan()
		{
			show(chuZhanSprite, kaiZhanSprite);
		}

		/// 开战
		public void KaiZhan()
		{
			show(kaiZhanSprite, chuZhanSprite);
		}

		private void show(GameObject on, GameObject off)
		{
			StopAllCoroutines();
			gameObject.SetActive(true);
			off.SetActive(false);
			on.SetActive(true);
			StartCoroutine(lateHide(on));
		}

		private IEnumerator lateHide(GameObject go)
		{
			yield return new WaitForSeconds(1.5f);
			go.SetActive(false);
		}
	}
}
